/*
 * Five members, Day through DaylyProfile, implicitly numbered 0 to 4; reordering them changes
 * their integer values.
 */
namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Tarification.TariffScheduler.SpecialDays
{
    internal enum SpecialDaysColumns
    {
        Day,
        Month,
        Year,
        EveryYear,
        DaylyProfile,
    }
}
