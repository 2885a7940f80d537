/*
 * Four fields, Month to Hour, numbered 0 to 3 by declaration order.
 */
namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Time
{
    enum ControlColumnMonthDayHour
    {
        Month,
        Day,
        LastSunday,
        Hour,
    }
}
