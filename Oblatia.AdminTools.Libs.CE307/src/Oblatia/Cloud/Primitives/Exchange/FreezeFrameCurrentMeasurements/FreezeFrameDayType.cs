namespace Oblatia.Cloud.Primitives.Exchange.FreezeFrameCurrentMeasurements
{
    /// <summary>
    /// Values come from declaration order, so None is 0 and the default. Reordering changes the
    /// stored numbers.
    /// </summary>
    internal enum FreezeFrameDayType
    {
        /// <summary>
        /// Не указано.
        /// </summary>
        None,

        /// <summary>
        /// День месяца.
        /// </summary>
        DayOfMonth,

        /// <summary>
        /// Предыдущий день окончательного расчета.
        /// </summary>
        DayPrevLast,

        /// <summary>
        /// День окончательного расчета.
        /// </summary>
        DayLast,
    }
}
