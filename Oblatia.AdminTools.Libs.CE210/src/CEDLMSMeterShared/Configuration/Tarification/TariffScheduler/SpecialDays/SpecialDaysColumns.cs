/*
 * Numbers the special days table columns, from Day through DaylyProfile.
 */
namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Tarification.TariffScheduler.SpecialDays;

internal enum SpecialDaysColumns
{
    Day = 0,
    Month = 1,
    Year = 2,
    EveryYear = 3,
    DaylyProfile = 4,
}
