/*
 * A read-only text parameter for the maximum data timeout, tagged with library and caption keys.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE841.Pages.Information.InformationAndStatus;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Information.CoordinatorInformation;

[AtLibraryKey("CE841_MAX_DATA_TIMEOUT_PARAMETER")]
[AtCaptionLocalizationKey("CE841_MAX_DATA_TIMEOUT_PARAMETER_CAPTION")]
public class MaxDataTimeoutParameter : ReadOnlyTextParameter
{
    /// <summary>
    /// The body is empty because the base constructor sets every default.
    /// </summary>
    public MaxDataTimeoutParameter() : base()
    {
    }
}
