/*
 * Registers the power consumption page for both SPODES version strings, under the data 'other'
 * node. The constructor passes Main.StringLocalizer to PowerConsumptionPageBase and adds nothing
 * else.
 */
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.AdminTools.Libs.CE310.Consts;

namespace Oblatia.AdminTools.Libs.CE310.Pages.Datas
{

    [AtDeviceVersion( Symbols.Versions.SPODESv2 )]
    [AtDeviceVersion( Symbols.Versions.SPODESv4 )]
    [AtLibraryKey( "AT_LIB_NODE_DATA_OTHER_POWER_CONSUMPTION_PAGE" )]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_LIB_NODE_DATA_OTHER_POWER_CONSUMPTION_NODE", TreeNodesType.Data)]

    public class PowerConsumption : PowerConsumptionPageBase
    {
        public PowerConsumption() : base( Main.StringLocalizer )
        {
        }
    }
}
