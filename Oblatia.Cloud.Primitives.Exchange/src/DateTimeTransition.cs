/*
 * Describes one yearly clock-change moment by month, day rule and hour.
 */
namespace Oblatia.Cloud.Primitives.Exchange;

public record DateTimeTransition
{
    /// <summary>
    /// Tuple assignment sets all three properties; init accessors still let with-expressions
    /// replace any one later.
    /// </summary>
    public DateTimeTransition(MonthOfYear monthOfYear, TimeTransitionDayOfMonth dayOfMonth, byte hour) =>
        (MonthOfYear, DayOfMonth, Hour) = (monthOfYear, dayOfMonth, hour);

    public MonthOfYear MonthOfYear { get; init; }
    public TimeTransitionDayOfMonth DayOfMonth { get; init; }
    public byte Hour { get; init; }
}
