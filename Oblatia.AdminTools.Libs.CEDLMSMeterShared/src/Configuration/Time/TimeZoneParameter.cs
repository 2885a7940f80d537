/*
 * Binds the main hour-offset parameter to the device offset state key; the group always lists it,
 * after the change-local one.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Time;

/// <summary>
/// This key is also its store key.
/// </summary>
[AtLibraryKey("AT_TIME_TIMEZONE")]
[AtCaptionLocalizationKey("AT_TIME_TIMEZONE_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_DEVICE_TIME_OFFSET")]
public class TimeZoneParameter: TimeZoneCommonParameter
{
    /// <summary>
    /// Offset in whole hours, from -12 to 12.
    /// </summary>
    public TimeZoneParameter() : base(-12, 12)
    {
    }
}
