namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.TransmissionTime
{
    /// <summary>
    /// Implicit ordinals, so January is 0, December is 11 and None is 12, one less than the
    /// calendar month number. Reordering shifts the values.
    /// </summary>
    internal enum Months
    {
        /// <summary>
        /// Январь
        /// </summary>
        January,
        /// <summary>
        /// Февраль
        /// </summary>
        February,
        /// <summary>
        /// Март
        /// </summary>
        March,
        /// <summary>
        /// Апрель
        /// </summary>
        April,
        /// <summary>
        /// Май
        /// </summary>
        May,
        /// <summary>
        /// Июнь
        /// </summary>
        June,
        /// <summary>
        /// Июль
        /// </summary>
        July,
        /// <summary>
        /// Август
        /// </summary>
        August,
        /// <summary>
        /// Сентябрь
        /// </summary>
        September,
        /// <summary>
        /// Октябрь
        /// </summary>
        October,
        /// <summary>
        /// Ноябрь
        /// </summary>
        November,
        /// <summary>
        /// Декабрь
        /// </summary>
        December,
        /// <summary>
        /// Любой месяц
        /// </summary>
        None
    }
}
