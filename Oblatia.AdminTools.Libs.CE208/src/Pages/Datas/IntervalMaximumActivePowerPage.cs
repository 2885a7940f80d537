/*
 * A data page for both version strings under the other branch. It inherits everything from
 * IntervalMaximumActivePowerPageBase apart from the localizer it passes.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;

namespace Oblatia.AdminTools.Libs.CE208.Pages.Datas
{
    [AtDeviceVersion(Consts.Symbols.Versions.SPODESv2)]
    [AtDeviceVersion(Consts.Symbols.Versions.SPODESv4)]
    [AtLibraryKey("AT_INTERVAL_MAXIMUM_ACTIVE_POWER_PAGE")]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_INTERVAL_MAXIMUM_ACTIVE_POWER_NODE", DataModel.TreeNodesType.TN_DeviceTableView)]
    public class IntervalMaximumActivePowerPage : IntervalMaximumActivePowerPageBase
    {
        /// <summary>
        /// The base receives Main.StringLocalizer and nothing else.
        /// </summary>
        public IntervalMaximumActivePowerPage() : base(Main.StringLocalizer)
        { }
    }
}
