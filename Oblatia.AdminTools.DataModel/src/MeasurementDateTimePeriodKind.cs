namespace Oblatia.AdminTools.DataModel;

public enum MeasurementDateTimePeriodKind
{
    /// <summary>
    /// Member order runs from the smallest unit, Seconds, up to Decades.
    /// </summary>
    None
  , Current
  , Seconds
  , Minutes
  , Hours
  , Days
  , Weeks
  , Months
  , Years
  , Decades,
    Inherited,
    // Periods counted from the first minute of the hour, hour of the day and so on.
    MinuteOfHour, HourOfDay, QuaterOfDay, DayOfWeek, DayOfMonth, WeakOfMonth, MonthOfYear, Time,
    // Names callers use for the members above.
    Static = Current, CurrentDate = Current, Instant = Current, Now = Current,
    Sec = Seconds, Second = Seconds,
    Minute = Minutes, Min = Minutes,
    Hour = Hours,
    Day = Days, MainPartInDays = Days, Last7Days = Days,
    Week = Weeks,
    Month = Months, MonthsPeriod = Months, Last6Month = Months,
    Year = Years,
    Decade = Decades, TenYears = Decades,
    DateInterval = None
}
