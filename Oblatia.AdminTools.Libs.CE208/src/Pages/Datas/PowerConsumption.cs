/*
 * A power consumption page for both version strings under the other branch. It supplies only the
 * localizer to PowerConsumptionPageBase.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;

namespace Oblatia.AdminTools.Libs.CE208.Pages.Datas
{
    [AtDeviceVersion(Consts.Symbols.Versions.SPODESv2)]
    [AtDeviceVersion(Consts.Symbols.Versions.SPODESv4)]
    [AtLibraryKey("AT_LIB_NODE_DATA_OTHER_POWER_CONSUMPTION_PAGE")]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_LIB_NODE_DATA_OTHER_POWER_CONSUMPTION_NODE", DataModel.TreeNodesType.TN_DeviceTableView)]
    public class PowerConsumption : PowerConsumptionPageBase
    {
        /// <summary>
        /// No other members are declared, so behaviour changes go into the base class.
        /// </summary>
        public PowerConsumption() : base(Main.StringLocalizer)
        { }
    }
}
