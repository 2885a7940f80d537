/*
 * Declares the CE307 data page for average active power consumption during the monitoring
 * interval. All of its behaviour comes from the shared base class, which gets the library-wide
 * Main.StringLocalizer from the parameterless constructor.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;

namespace Oblatia.AdminTools.Libs.CE307.Pages.Datas
{
    /// <summary>
    /// Only the SPODES v2 and v4 version strings are listed here; SMPM v1 is not.
    /// </summary>
    [AtDeviceVersion(Consts.Symbols.Versions.SPODESv2)]
    [AtDeviceVersion(Consts.Symbols.Versions.SPODESv4)]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_AVERAGE_ACTIVE_POWER_CONSUMPTION_DURING_THE_POWER_MONITORING_INTERVAL_NODE", TreeNodesType.Measurements)]
    [AtLibraryKey("AT_AVERAGE_ACTIVE_POWER_CONSUMPTION_DURING_THE_POWER_MONITORING_INTERVAL_PAGE")]
    public class AverageActivePowerConsumptionDuringThePowerMonitoringIntervalPage : AverageActivePowerConsumptionDuringThePowerMonitoringIntervalPageBase
    {
        /// <summary> Конструктор.</summary>
        public AverageActivePowerConsumptionDuringThePowerMonitoringIntervalPage()
            : base(Main.StringLocalizer)
        {
        }
    }
}
