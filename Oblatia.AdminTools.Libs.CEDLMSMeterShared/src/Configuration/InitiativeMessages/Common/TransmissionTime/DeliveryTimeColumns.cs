namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.TransmissionTime;

// The delivery time row of an initiative message (DeliveryMessageDateTimeParameter) and the names it
// is exchanged by. CEDlmsMeterCommon's enums of the same names are an older layout.

/// <summary>
/// Value positions of the row; an "every ..." or day-type column sits right after the field it locks,
/// so that field is at the column's value minus one.
/// </summary>
public enum ControlColumnDayMonthYearTime
{
    Day = 0,
    Month = 1,
    DayOfMonth = 1,
    MonthFilter = 2,
    DayCbc = 3,
    EveryMonth = 3,
    Year = 4,
    YearCbc = 5,
    EveryYear = 5,
    Time = 6,
}

/// <summary>
/// Day type of the row (its combo order): Skip takes the numeric day; the others carry the
/// BillingDayOfMonth names they are exchanged by.
/// </summary>
public enum Days
{
    Skip = 0,
    Prevlast = 1,
    SecondLastDay = 1,
    Last = 2,
    LastDay = 2,
    LastDayOfMonth = 2,
    Ignored = 3,
    NotSpecified = 3,
}

/// <summary>
/// Month of the row: a month by its number, or every month (BillingMonthOfYear's 0xFF names).
/// </summary>
public enum Months
{
    EveryMonth = 255,
    NotSpecified = 255,
    SpecialValueFF = 255,
    Ignored = 255,
    All = 255,
}
