/*
 * Freeze frame day choices; None comes first, so it is the default value.
 */
namespace Oblatia.Cloud.Primitives.Exchange.FreezeFrameCurrentMeasurements
{
    internal enum FreezeFrameDayType
    {
          None
        , DayOfMonth
        , DayPrevLast
        , DayLast
    }
}
