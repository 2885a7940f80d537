/*
 * A two-choice operating-mode combo box for the HPLC+HRF device; position 0 is plug-and-play and
 * position 1 is whitelist.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Configuration.Parameters;

[AtLibraryKey("CE841_OPERATING_MODE_PARAMETER_HPLC")]
[AtCaptionLocalizationKey("CE841_OPERATING_MODE_PARAMETER_CAPTION")]
[AtDeviceVersion("CE841 (HPLC+HRF)")]
public class OperatingModeParameterHPLC : MultipleListParameter
{
    public OperatingModeParameterHPLC() : base("CE841_PLUG_AND_PLAY", "CE841_WHITELIST")
    {
    }
}
