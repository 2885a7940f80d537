/*
 * Offers the same three communication-mode choices as CommunicationModeParameter under its own
 * library key and device version, but with no hint, so Hint stays null.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Configuration.Parameters;

[AtLibraryKey("CE841_COMMUNICATION_MODE_PARAMETER_ES")]
[AtCaptionLocalizationKey("CE841_COMMUNICATION_MODE_PARAMETER_CAPTION")]
[AtDeviceVersion("CE841 (HPLC+HRF) V2")]
public class CommunicationModeParameterES : MultipleListParameter
{
    public CommunicationModeParameterES() : base( "PLC_AND_RADIO", "PLC_ONLY", "RADIO_ONLY")
    {
    }
}
