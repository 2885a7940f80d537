using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Time;

[AtLibraryKey("AT_TIME_TIMEZONE")]
[AtCaptionLocalizationKey("AT_TIME_TIMEZONE_CAPTION")]
public class TimeZoneParameter: TimeZoneCommonParameter
{
    /// <summary>
    /// Offset in whole hours, from -12 to 12.
    /// </summary>
    public TimeZoneParameter() : base(-12, 12)
    {
    }
}
