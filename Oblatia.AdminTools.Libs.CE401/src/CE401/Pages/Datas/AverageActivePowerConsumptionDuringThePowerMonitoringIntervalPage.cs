/*
 * Registers the shared average active power page for this library under both version symbols, with
 * its own library key and a measurement node in the data/other branch of the tree.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;

namespace Oblatia.AdminTools.Libs.CE401.Pages.Datas
{
	[AtDeviceVersion(Consts.Symbols.Versions.SPODESv2)]
	[AtDeviceVersion(Consts.Symbols.Versions.SPODESv4)]
	[AtLibraryKey("AT_AVERAGE_ACTIVE_POWER_CONSUMPTION_DURING_THE_POWER_MONITORING_INTERVAL_PAGE")]
	[AtNodeAttribute(
		"AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_AVERAGE_ACTIVE_POWER_CONSUMPTION_DURING_THE_POWER_MONITORING_INTERVAL_NODE",
		DataModel.TreeNodesType.MeasurementNode)]
	public class AverageActivePowerConsumptionDuringThePowerMonitoringIntervalPage : AverageActivePowerConsumptionDuringThePowerMonitoringIntervalPageBase
	{
		/// <summary>
		/// Passes the library's localizer on to the common base page.
		/// </summary>
		public AverageActivePowerConsumptionDuringThePowerMonitoringIntervalPage() : base(Main.StringLocalizer)
		{
		}
	}
}
