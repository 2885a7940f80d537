/*
 * Declares the CE308 monthly load parameters page as a thin subclass of the shared page base. It
 * adds only CE308 version tags, a library key and a data tree node.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using static Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Measurements;
using static Oblatia.AdminTools.Libs.CE308.Consts.Symbols;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Datas
{
    [AtDeviceVersion(Versions.SPODESv2)]
    [AtDeviceVersion(Versions.SPODESv4)]
    [AtLibraryKey("AT_LIB_NODE_DATA_OTHER_MONTHLY_LOAD_PARAMETERS_PAGE")]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_LIB_NODE_DATA_OTHER_MONTHLY_LOAD_PARAMETERS", DataModel.TreeNodesType.DataPage)]
    public class MonthlyLoad : MonthlyLoadPageBase
    {
        /// <summary>
        /// Passes the shared CE308 localizer; nothing else is configured here.
        /// </summary>
        public MonthlyLoad() : base(Main.StringLocalizer)
        {
        }
    }
}
