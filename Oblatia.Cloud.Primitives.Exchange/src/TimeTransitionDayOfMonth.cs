namespace Oblatia.Cloud.Primitives.Exchange;

/// <summary>
/// День перехода времени: 1..31 are days, 254 the last Sunday of the month.
/// </summary>
public enum TimeTransitionDayOfMonth : byte
{
    DaysAmount31 = 31,
    LastSunday = 254,
}
