/*
 * Two column enums with the same members, except that Day and EveryDay swap values 0 and 1.
 */
namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;

public enum ControlColumnDayMonthYearTime
{
    Day,
    EveryDay,
    Month,
    EveryMonth,
    Year,
    EveryYear,
    Time
}

public enum ControlColumnDayWeekMonthYearTime
{
    EveryDay,
    Day,
    Month,
    EveryMonth,
    Year,
    EveryYear,
    Time
}
