/*
 * Registers the CE310 page for average active power consumption during the power monitoring
 * interval. Its attributes give both SPODES version strings, a library key and a tree path under
 * the data 'other' group. The class adds nothing of its own: its constructor only passes
 * Main.StringLocalizer to AverageActivePowerConsumptionDuringThePowerMonitoringIntervalPageBase.
 */
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.AdminTools.Libs.CE310.Consts;



namespace Oblatia.AdminTools.Libs.CE310.Pages.Datas
{

    [AtDeviceVersion(Symbols.Versions.SPODESv2)]
    [AtDeviceVersion(Symbols.Versions.SPODESv4)]
    [AtLibraryKey("AT_AVERAGE_ACTIVE_POWER_CONSUMPTION_DURING_THE_POWER_MONITORING_INTERVAL_PAGE")]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_AVERAGE_ACTIVE_POWER_CONSUMPTION_DURING_THE_POWER_MONITORING_INTERVAL_NODE", TreeNodesType.Data)]
    public class AverageActivePowerConsumptionDuringThePowerMonitoringIntervalPage : AverageActivePowerConsumptionDuringThePowerMonitoringIntervalPageBase
    {
        public AverageActivePowerConsumptionDuringThePowerMonitoringIntervalPage() : base( Main.StringLocalizer )
        {
        }
    }
}
