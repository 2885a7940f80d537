/*
 * Names four time columns: month, day, last Sunday and hour, zero-based.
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
