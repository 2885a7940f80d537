/*
 * Five values numbered 0 through 4, from Day to DaylyProfile.
 */
namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Tarification.TariffScheduler.SpecialDays
{
    enum SpecialDaysColumns
    {
        Day,
        Month,
        Year,
        EveryYear,
        DaylyProfile
    }
}
