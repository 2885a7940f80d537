/*
 * Registers the monthly load parameters page for both SPODES version strings, under the data
 * 'other' node. Its constructor only hands Main.StringLocalizer to MonthlyLoadPageBase.
 */
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.AdminTools.Libs.CE310.Consts;



namespace Oblatia.AdminTools.Libs.CE310.Pages.Datas
{

    [AtDeviceVersion(Symbols.Versions.SPODESv2)]
    [AtDeviceVersion(Symbols.Versions.SPODESv4)]
    [AtLibraryKey("AT_LIB_NODE_DATA_OTHER_MONTHLY_LOAD_PARAMETERS_PAGE")]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_LIB_NODE_DATA_OTHER_MONTHLY_LOAD_PARAMETERS", TreeNodesType.Data)]

    public class MonthlyLoad : MonthlyLoadPageBase
    {
        public MonthlyLoad() : base ( Main.StringLocalizer )
        {
        }
    }
}
