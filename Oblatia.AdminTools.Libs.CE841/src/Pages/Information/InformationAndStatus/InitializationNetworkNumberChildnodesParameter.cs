/*
 * A read-only text parameter for the child-node count during network initialization, tagged with
 * library and caption keys.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Information.InformationAndStatus;

[AtLibraryKey("CE841_INITIALIZATION_NETWORK_NUMBER_CHILDNODES_PARAMETER")]
[AtCaptionLocalizationKey("CE841_INITIALIZATION_NETWORK_NUMBER_CHILDNODES_PARAMETER_CAPTION")]
public class InitializationNetworkNumberChildnodesParameter : ReadOnlyTextParameter
{
    /// <summary>
    /// The body is empty; the base constructor supplies every default.
    /// </summary>
    public InitializationNetworkNumberChildnodesParameter() : base()
    {
    }
}
