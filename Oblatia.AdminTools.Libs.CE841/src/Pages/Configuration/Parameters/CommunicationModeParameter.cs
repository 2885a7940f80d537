/*
 * A three-choice communication-mode combo box built by MultipleListParameter from the given keys;
 * it is the only parameter shown here that supplies a hint key.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Configuration.Parameters;

[AtLibraryKey("CE841_COMMUNICATION_MODE_PARAMETER")]
[AtCaptionLocalizationKey("CE841_COMMUNICATION_MODE_PARAMETER_CAPTION")]
[AtDeviceVersion("CE841 (G3-PLC+RF)")]
[AtDeviceVersion("CE841 (HPLC+HRF)")]
public class CommunicationModeParameter : MultipleListParameter
{
    public CommunicationModeParameter() : base( "PLC_AND_RADIO", "PLC_ONLY", "RADIO_ONLY")
    {
    }

    /// <summary>
    /// The base constructor reads this property, so the override must stay a constant that uses no
    /// instance state.
    /// </summary>
    protected override string? HintKey => "CE841_COMMUNICATION_MODE_HINT";
}
