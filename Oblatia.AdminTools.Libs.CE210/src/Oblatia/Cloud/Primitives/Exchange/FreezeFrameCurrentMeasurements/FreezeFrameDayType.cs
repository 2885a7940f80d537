/*
 * Lists the freeze frame day kinds: None, DayOfMonth, DayPrevLast and DayLast.
 */
namespace Oblatia.Cloud.Primitives.Exchange.FreezeFrameCurrentMeasurements;

internal enum FreezeFrameDayType
{
    None = 0,
    DayOfMonth = 1,
    DayPrevLast = 2,
    DayLast = 3,
}
