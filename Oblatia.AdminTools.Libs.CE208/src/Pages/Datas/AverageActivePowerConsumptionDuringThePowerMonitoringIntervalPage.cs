/*
 * A data page bound by attributes to both CE208 version strings, a library key and a node under
 * the data tree's other branch. The class adds no members of its own, so its behaviour is
 * inherited from the common base class.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;

namespace Oblatia.AdminTools.Libs.CE208.Pages.Datas
{
    [AtDeviceVersion(Consts.Symbols.Versions.SPODESv2)]
    [AtDeviceVersion(Consts.Symbols.Versions.SPODESv4)]
    [AtLibraryKey("AT_AVERAGE_ACTIVE_POWER_CONSUMPTION_DURING_THE_POWER_MONITORING_INTERVAL_PAGE")]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_AVERAGE_ACTIVE_POWER_CONSUMPTION_DURING_THE_POWER_MONITORING_INTERVAL_NODE", DataModel.TreeNodesType.TN_DeviceTableView)]
    public class AverageActivePowerConsumptionDuringThePowerMonitoringIntervalPage : AverageActivePowerConsumptionDuringThePowerMonitoringIntervalPageBase
    {
        /// <summary>
        /// A parameterless constructor that passes only Main.StringLocalizer to the base.
        /// </summary>
        public AverageActivePowerConsumptionDuringThePowerMonitoringIntervalPage() : base(Main.StringLocalizer)
        { }
    }
}
