namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Time
{
    #region Enum ControlColumnMonthDayHour START
    /// <summary>
    /// Перечисляет все столбцы таблицы из диалога сезонов и йотренних-афетренних сезонов.
    /// </summary>
    internal enum ControlColumnMonthDayHour
    {
          /// <summary>
          /// Column indices of the seasons table; LastSunday sits between Day and Hour, so the
          /// columns are shown in that order.
          /// </summary>
          Month
        , Day
        , LastSunday
        , Hour
    }
    #endregion Enum ControlColumnMonthDayHour END


}
