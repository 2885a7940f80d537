/*
 * Column indexes by declaration order: Month 0, Day 1, LastSunday 2, Hour 3.
 */
namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Time
{
	internal enum ControlColumnMonthDayHour
	{
		Month,
		Day,
		LastSunday,
		Hour
	}
}
