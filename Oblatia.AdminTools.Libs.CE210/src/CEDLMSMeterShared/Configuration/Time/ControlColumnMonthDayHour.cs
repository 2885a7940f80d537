/*
 * Numbers the control table columns: Month, Day, LastSunday and Hour.
 */
namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Time;

internal enum ControlColumnMonthDayHour
{
    Month = 0,
    Day = 1,
    LastSunday = 2,
    Hour = 3,
}
