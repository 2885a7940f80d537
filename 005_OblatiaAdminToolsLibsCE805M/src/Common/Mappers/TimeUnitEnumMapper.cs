using Oblatia.AdminTools.Libs.CE805M.Common.Enums;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Tasks;


namespace Oblatia.AdminTools.Libs.CE805M.Common.Mappers;

/// <summary>
/// Two-way conversion between the device time unit and the tool's list of time units.
/// </summary>
public static class TimeUnitEnumMapper
{
    /// <summary>
    /// Every device unit has a list entry. Any other value throws rather than defaulting.
    /// </summary>
    public static TimeUnitsListEnum ToTimeUnitsList(this TimeUnit timeUnit)
    {
        switch (timeUnit)
        {
            case TimeUnit.Aperiodic: return TimeUnitsListEnum.Aperiodic;
            case TimeUnit.Seconds: return TimeUnitsListEnum.Seconds;
            case TimeUnit.Minutes: return TimeUnitsListEnum.Minutes;
            case TimeUnit.Hours: return TimeUnitsListEnum.Hours;
            case TimeUnit.Days: return TimeUnitsListEnum.Days;
            case TimeUnit.Months: return TimeUnitsListEnum.Months;
            case TimeUnit.Years: return TimeUnitsListEnum.Years;
        }
        
        // Reached only for values not handled above, such as an undefined numeric cast.
        throw new ArgumentOutOfRangeException(nameof(timeUnit));
    }

    /// <summary>
    /// This is the reverse of ToTimeUnitsList, so a new unit must be added to both methods.
    /// </summary>
    public static TimeUnit ToTimeUnitsEnum(this TimeUnitsListEnum timeUnitsListEnum)
    {
        switch (timeUnitsListEnum)
        {
             case TimeUnitsListEnum.Aperiodic: return TimeUnit.Aperiodic;
             case TimeUnitsListEnum.Seconds: return TimeUnit.Seconds;
             case TimeUnitsListEnum.Minutes: return TimeUnit.Minutes;
             case TimeUnitsListEnum.Hours: return TimeUnit.Hours;
             case TimeUnitsListEnum.Days: return TimeUnit.Days;
             case TimeUnitsListEnum.Months: return TimeUnit.Months;
             case TimeUnitsListEnum.Years: return TimeUnit.Years;
        }
                
        // Reached only for list values not handled above.
        throw new ArgumentOutOfRangeException(nameof(timeUnitsListEnum));
    }
}
