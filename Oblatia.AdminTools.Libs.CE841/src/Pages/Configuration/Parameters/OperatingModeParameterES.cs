/*
 * A two-choice operating-mode combo box, plug-and-play first and whitelist second, for the HPLC V2
 * device version.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Configuration.Parameters;

[AtLibraryKey("CE841_OPERATING_MODE_PARAMETER_ES")]
[AtCaptionLocalizationKey("CE841_OPERATING_MODE_PARAMETER_CAPTION")]
[AtDeviceVersion("CE841 (HPLC+HRF) V2")]
public class OperatingModeParameterES : MultipleListParameter
{
    public OperatingModeParameterES() : base("CE841_PLUG_AND_PLAY", "CE841_WHITELIST")
    {
    }
}
