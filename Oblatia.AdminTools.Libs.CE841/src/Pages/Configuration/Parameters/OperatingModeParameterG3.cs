/*
 * A two-choice operating-mode combo box for the G3-PLC+RF device, with the same keys in the same
 * order as the ES and HPLC variants.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Configuration.Parameters;

[AtLibraryKey("CE841_OPERATING_MODE_PARAMETER_G3")]
[AtCaptionLocalizationKey("CE841_OPERATING_MODE_PARAMETER_CAPTION")]
[AtDeviceVersion("CE841 (G3-PLC+RF)")]
public class OperatingModeParameterG3 : MultipleListParameter
{
    public OperatingModeParameterG3() : base("CE841_PLUG_AND_PLAY", "CE841_WHITELIST")
    {
    }
}
