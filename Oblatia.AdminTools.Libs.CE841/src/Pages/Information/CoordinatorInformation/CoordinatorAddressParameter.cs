/*
 * A read-only text parameter for the coordinator address, with all defaults taken from
 * ReadOnlyTextParameter.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE841.Pages.Information.InformationAndStatus;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Information.CoordinatorInformation;

[AtLibraryKey("CE841_COORDINATOR_ADDRESS_PARAMETER")]
[AtCaptionLocalizationKey("CE841_MASTER_NODE_ADDRESS_PARAMETER_CAPTION")]
public class CoordinatorAddressParameter : ReadOnlyTextParameter
{
    public CoordinatorAddressParameter() : base()
    {
    }
}
