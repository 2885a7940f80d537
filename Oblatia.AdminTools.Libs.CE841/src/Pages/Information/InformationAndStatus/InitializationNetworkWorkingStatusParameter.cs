/*
 * A read-only text parameter for the working status during network initialization, tagged with
 * library and caption keys.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Information.InformationAndStatus;

[AtLibraryKey("CE841_INITIALIZATION_NETWORK_WORKING_STATUS_PARAMETER")]
[AtCaptionLocalizationKey("CE841_INITIALIZATION_NETWORK_WORKING_STATUS_PARAMETER_CAPTION")]
public class InitializationNetworkWorkingStatusParameter : ReadOnlyTextParameter
{
    /// <summary>
    /// The body is empty; the defaults come from the base constructor.
    /// </summary>
    public InitializationNetworkWorkingStatusParameter() : base()
    {
    }
}
