/*
 * Internal enum naming the special-days table columns; values follow declaration order from zero.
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
