/*
 * Declares the CE308 data page for average active power consumption over the power monitoring
 * interval. All reading and layout logic sits in the shared base class. This subclass only adds
 * CE308 version tags, a library key and a data tree node path.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using static Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Measurements;
using static Oblatia.AdminTools.Libs.CE308.Consts.Symbols;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Datas
{
    [AtDeviceVersion(Versions.SPODESv2)]
    [AtDeviceVersion(Versions.SPODESv4)]
    [AtLibraryKey("AT_AVERAGE_ACTIVE_POWER_CONSUMPTION_DURING_THE_POWER_MONITORING_INTERVAL_PAGE")]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_AVERAGE_ACTIVE_POWER_CONSUMPTION_DURING_THE_POWER_MONITORING_INTERVAL_NODE", DataModel.TreeNodesType.DataPage)]
    public class AverageActivePowerConsumptionDuringThePowerMonitoringIntervalPage : AverageActivePowerConsumptionDuringThePowerMonitoringIntervalPageBase
    {
        /// <summary>
        /// Hands the CE308-wide localizer from Main to the base.
        /// </summary>
        public AverageActivePowerConsumptionDuringThePowerMonitoringIntervalPage() : base(Main.StringLocalizer)
        {
        }
    }
}
