/*
 * Binds an hour-offset parameter to the server-side offset state key; the group shows it only for
 * versions whose symbol lacks "v4".
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Time;

/// <summary>
/// The group's Load and Save also use this key as the store key.
/// </summary>
[AtLibraryKey("AT_TIME_TIMEZONE_CHANGE_LOCALE")]
[AtCaptionLocalizationKey("AT_TIME_TIMEZONE_CHANGE_LOCALE_CAPTION")]
[AtMeta<string>("HES_STATE_KEY", "ST_DEVICE_TIME_OFFSET_AS_SERVER")]
public class TimeZoneChangeLocalParameter: TimeZoneCommonParameter
{
    /// <summary>
    /// Offset in whole hours, from -12 to 12.
    /// </summary>
    public TimeZoneChangeLocalParameter() 
        : base(-12, 12)
    {  
    }
}
