/*
 * Day-choice and month enums, each ending with None; Months counts January as 0, so None is 12.
 */
namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;

public enum Days : int
{
    Day,
    DayLastDay2,
    DayLastDay,
    None
}

public enum Months : int
{
    January,
    February,
    March,
    April,
    May,
    June,
    July,
    August,
    September,
    October,
    November,
    December,
    None
}
