/*
 * Four values; None is 0 and so is the default.
 */
namespace Oblatia.Cloud.Primitives.Exchange.FreezeFrameCurrentMeasurements
{
    enum FreezeFrameDayType
    {
        None,
        DayOfMonth,
        DayPrevLast,
        DayLast
    }
}
