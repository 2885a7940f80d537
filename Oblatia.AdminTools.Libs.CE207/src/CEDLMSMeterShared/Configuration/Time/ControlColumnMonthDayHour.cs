/*
 * Four internal values numbered 0 to 3: Month, Day, LastSunday, Hour.
 */
namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Time
{
    internal enum ControlColumnMonthDayHour
    {
        Month, Day, LastSunday, Hour
    }
}
