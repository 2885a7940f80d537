namespace Oblatia.AdminTools.Libs.CE805M.Common.Enums;

/// <summary>
/// Aperiodic is 0 and is the default value.
/// </summary>
public enum TimeUnitsListEnum
{
    Aperiodic,
    Seconds,
    Minutes,
    Hours,
    Days,
    Months,
    Years
}
