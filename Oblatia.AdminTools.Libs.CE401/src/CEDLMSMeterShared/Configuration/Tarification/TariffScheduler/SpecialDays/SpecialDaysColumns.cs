/*
 * Column indexes by declaration order, from Day as 0 to DaylyProfile as 4.
 */
namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Tarification.TariffScheduler.SpecialDays
{
	internal enum SpecialDaysColumns
	{
		Day,
		Month,
		Year,
		EveryYear,
		DaylyProfile
	}
}
