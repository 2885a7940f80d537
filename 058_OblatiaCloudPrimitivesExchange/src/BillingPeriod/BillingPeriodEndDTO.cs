using Oblatia.Cloud.Primitives.Enuns;

namespace Oblatia.Cloud.Primitives.Exchange.BillingPeriod
{
    /// <summary>
    /// Only Year is nullable; month, day and weekday always carry values.
    /// </summary>
    public record BillingPeriodEndTimeDateDTO(
        ushort? Year,
        BillingMonthOfYear MonthOfYear,
        BillingDayOfMonth DayOfMonth,
        BillingDayOfWeek DayOfWeek,
        TimeOnly Time);

    public record BillingPeriodEndTimeDTO(
        BillingPeriodEndTimeDateDTO Date,
        string Time);
}
