/*
 * Special-day fields with implicit values from Day (0) to DaylyProfile (4), so declaration order
 * matters.
 */
namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Tarification.TariffScheduler.SpecialDays
{
    enum SpecialDaysColumns
    {
        Day,
        Month,
        Year,
        EveryYear,
        DaylyProfile,
    }
}
