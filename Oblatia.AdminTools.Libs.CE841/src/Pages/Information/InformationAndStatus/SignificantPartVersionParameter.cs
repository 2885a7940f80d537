/*
 * A read-only text parameter for the significant part of a version, tagged with library and
 * caption keys.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Information.InformationAndStatus;

[AtLibraryKey("CE841_SIGNIFICANT_PART_VERSION_PARAMETER")]
[AtCaptionLocalizationKey("CE841_SIGNIFICANT_PART_VERSION_PARAMETER_CAPTION")]
public class SignificantPartVersionParameter : ReadOnlyTextParameter
{
    /// <summary>
    /// The body is empty; the base constructor supplies the defaults.
    /// </summary>
    public SignificantPartVersionParameter() : base()
    {
    }
}
