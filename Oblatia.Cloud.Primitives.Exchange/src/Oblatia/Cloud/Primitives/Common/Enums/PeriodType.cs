namespace Oblatia.Cloud.Primitives.Common.Enums;

/// <summary>
/// Период измерения в описателе измерения. Drivers and maps compare periods by member name
/// (ToString), so every member has its own value. Normal = 0 is the default.
/// </summary>
public enum PeriodType
{
    Normal = 0,
    Instant,
    Seconds,
    Minutes,
    Hours,
    Days,
    Month,
    DailyDays,
    DailyFirstMinuteOfHour,
    DailyFirstQuaterOfDay,
    DailyFirstHourOfDay,
    DailyFirstDayOfWeek,
    DailyFirstDayOfMonth,
    MonthlyFirstWeekOfMonth,
    MonthlyFirstMonthOfYear,
    P0,
    PT_FIXED,
    PT_TIMECORR,
    PT_INSTANT,
    PERIOD_TYPE_NONE,
    PERIOD_TYPE_SECONDS,
    PERIOD_TYPE_MINUTES,
    PERIOD_TYPE_HOURS,
    PERIOD_TYPE_DAYS,
}
