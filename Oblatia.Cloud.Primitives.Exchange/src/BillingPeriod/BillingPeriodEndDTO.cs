/*
 * Records describing when a billing period ends: a date pattern of optional year, month, day of
 * month, day of week and time, wrapped with an optional time string.
 */
namespace Oblatia.Cloud.Primitives.Exchange.BillingPeriod
{
    public record BillingPeriodEndTimeDateDTO
    {
        /// <summary>
        /// Lets object initializers set the init-only parts; any part left unset keeps its default.
        /// </summary>
        public BillingPeriodEndTimeDateDTO() { }

        // Callers pass the month as Month and may leave out the time (midnight).
        public BillingPeriodEndTimeDateDTO(ushort? Year, BillingMonthOfYear Month, BillingDayOfMonth DayOfMonth,
            BillingDayOfWeek DayOfWeek, TimeOnly Time = default) =>
            (this.Year, MonthOfYear, this.DayOfMonth, this.DayOfWeek, this.Time) = (Year, Month, DayOfMonth, DayOfWeek, Time);

        public ushort? Year { get; init; }
        public BillingMonthOfYear MonthOfYear { get; init; }
        public BillingDayOfMonth DayOfMonth { get; init; }
        public BillingDayOfWeek DayOfWeek { get; init; }
        public TimeOnly Time { get; init; }
    }

    public record BillingPeriodEndTimeDTO(
        BillingPeriodEndTimeDateDTO Date,
        string? Time = null);
}
