namespace Oblatia.Cloud.Primitives.Exchange.FreezeFrameCurrentMeasurements
{
    /// <summary>
    /// The values are explicit so that stored or exchanged numbers keep their meaning if members
    /// are reordered.
    /// </summary>
    internal enum FreezeFrameDayType
    {
        /// <summary>
        /// Missing value
        /// </summary>
        None = 0,

        /// <summary>
        /// the fixed day of the month.
        /// </summary>
        DayOfMonth = 1,

        /// <summary>
        /// the second last day of the month.
        /// </summary>
        DayPrevLast = 2,

        /// <summary>
        /// the last day of month.
        /// </summary>
        DayLast = 3
    }
}
