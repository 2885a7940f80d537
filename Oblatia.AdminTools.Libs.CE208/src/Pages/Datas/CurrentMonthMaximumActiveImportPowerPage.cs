/*
 * A data page under the other branch that is tied to both version strings. It only forwards
 * Main.StringLocalizer, and everything else comes from
 * CurrentMonthMaximumActiveImportPowerPageBase.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;

namespace Oblatia.AdminTools.Libs.CE208.Pages.Datas
{
    [AtDeviceVersion(Consts.Symbols.Versions.SPODESv2)]
    [AtDeviceVersion(Consts.Symbols.Versions.SPODESv4)]
    [AtLibraryKey("AT_CURRENT_MONTH_MAXIMUM_ACTIVE_IMPORT_POWER_PAGE")]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_CURRENT_MONTH_MAXIMUM_ACTIVE_IMPORT_POWER_NODE", DataModel.TreeNodesType.TN_DeviceTableView)]
    public class CurrentMonthMaximumActiveImportPowerPage : CurrentMonthMaximumActiveImportPowerPageBase
    {
        /// <summary>
        /// The class declares nothing else, so any change in behaviour belongs in the base class.
        /// </summary>
        public CurrentMonthMaximumActiveImportPowerPage() : base(Main.StringLocalizer)
        {}
    }
}
