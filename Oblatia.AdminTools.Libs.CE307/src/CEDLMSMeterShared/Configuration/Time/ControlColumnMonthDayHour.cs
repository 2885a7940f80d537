/*
 * Four members, Month, Day, LastSunday and Hour, implicitly numbered 0 to 3.
 */
namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Time
{
    internal enum ControlColumnMonthDayHour
    {
        Month,
        Day,
        LastSunday,
        Hour,
    }
}
