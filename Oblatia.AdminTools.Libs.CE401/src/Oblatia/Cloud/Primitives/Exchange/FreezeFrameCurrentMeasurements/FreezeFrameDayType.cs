/*
 * Day selector for freeze frames; None is the default value 0.
 */
namespace Oblatia.Cloud.Primitives.Exchange.FreezeFrameCurrentMeasurements
{
	internal enum FreezeFrameDayType
	{
		None,
		DayOfMonth,
		DayPrevLast,
		DayLast
	}

}
