/*
 * Default numbering gives Day 0 through DaylyProfile 4, so any code that casts these values to
 * column indexes depends on the member order.
 */
#region Using START

#endregion Using END
namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Tarification.TariffScheduler.SpecialDays
{
    #region Enum SpecialDaysColumns START
    /// <summary>
    /// Описывает столбцы таблицы из диалога типа 
    /// Oblatia.AdminTools.SharingLibraries.Ce308.Configuration.Tarification.TariffScheduler.SpecialDays
    /// </summary>
    enum SpecialDaysColumns
    {
          Day
        , Month
        , Year
        , EveryYear
        , DaylyProfile
    }
    #endregion Enum SpecialDaysColumns END

}
