/*
 * Day selection kinds; None is 0, so it is the default value.
 */
namespace Oblatia.Cloud.Primitives.Exchange.FreezeFrameCurrentMeasurements;

enum FreezeFrameDayType
{
    None,
    DayOfMonth,
    DayPrevLast,
    DayLast
}
