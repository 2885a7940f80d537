/*
 * A monthly load page under the other branch for both version strings. Its body only passes
 * Main.StringLocalizer to MonthlyLoadPageBase.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;

namespace Oblatia.AdminTools.Libs.CE208.Pages.Datas
{
    [AtDeviceVersion(Consts.Symbols.Versions.SPODESv2)]
    [AtDeviceVersion(Consts.Symbols.Versions.SPODESv4)]
    [AtLibraryKey("AT_LIB_NODE_DATA_OTHER_MONTHLY_LOAD_PARAMETERS_PAGE")]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_LIB_NODE_DATA_OTHER_MONTHLY_LOAD_PARAMETERS", DataModel.TreeNodesType.TN_DeviceTableView)]
    public class MonthlyLoad : MonthlyLoadPageBase
    {
        /// <summary>
        /// The constructor is parameterless, and everything except the localizer is inherited.
        /// </summary>
        public MonthlyLoad() : base(Main.StringLocalizer)
        { }
    }
}
