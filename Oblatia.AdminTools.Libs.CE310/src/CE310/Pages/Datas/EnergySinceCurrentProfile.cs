/*
 * Registers the page for energy since the beginning of the current profile averaging interval. It
 * is tied to both SPODES version strings and placed under the data 'other' node. The constructor
 * only forwards Main.StringLocalizer to EnergySinceCurrentProfilePageBase.
 */
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.AdminTools.Libs.CE310.Consts;



namespace Oblatia.AdminTools.Libs.CE310.Pages.Datas
{


    [AtDeviceVersion(Symbols.Versions.SPODESv2)]
    [AtDeviceVersion(Symbols.Versions.SPODESv4)]
    [AtLibraryKey("AT_LIB_NODE_DATA_OTHER_ENERGY_SINCE_THE_BEGINNING_OF_THE_CURRENT_PROFILE_AVERAGING_INTERVAL_PAGE")]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_LIB_NODE_DATA_OTHER_ENERGY_SINCE_THE_BEGINNING_OF_THE_CURRENT_PROFILE_AVERAGING_INTERVAL_NODE", TreeNodesType.Data)]
    public class EnergySinceCurrentProfile : EnergySinceCurrentProfilePageBase
    {
        public EnergySinceCurrentProfile() : base( Main.StringLocalizer )
        {
        }
    }
}
