namespace Oblatia.Cloud.Primitives.Exchange;

/// <summary>
/// Hour is a byte with no range check here, so any 0–255 value is accepted.
/// </summary>
public record DateTimeTransition(MonthOfYear MonthOfYear, TimeTransitionDayOfMonth DayOfMonth, byte Hour);
