/*
 * A read-only text parameter for the network initialization status, tagged with library and
 * caption keys.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Information.InformationAndStatus;

[AtLibraryKey("CE841_INITIALIZATION_NETWORK_STATUS_PARAMETER")]
[AtCaptionLocalizationKey("CE841_INITIALIZATION_NETWORK_STATUS_PARAMETER_CAPTION")]
public class InitializationNetworkStatusParameter : ReadOnlyTextParameter
{
    /// <summary>
    /// The body is empty; all defaults come from the base constructor.
    /// </summary>
    public InitializationNetworkStatusParameter() : base()
    {
    }
}
