/*
 * A CE207 data page for average active power consumption; the shared base class holds its logic,
 * and the attributes bind it to a tree path and a library key.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Datas
{
	/// <summary>
	/// Only the two SPODES labels are listed here, so SMPM v1 has no attribute on this page.
	/// </summary>
	[AtDeviceVersion(Consts.Symbols.Versions.SPODESv2)]
	[AtDeviceVersion(Consts.Symbols.Versions.SPODESv4)]
	[AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_AVERAGE_ACTIVE_POWER_CONSUMPTION_DURING_THE_POWER_MONITORING_INTERVAL_NODE", Oblatia.AdminTools.DataModel.TreeNodesType.Data)]
	[AtLibraryKey("AT_AVERAGE_ACTIVE_POWER_CONSUMPTION_DURING_THE_POWER_MONITORING_INTERVAL_PAGE")]
	public class AverageActivePowerConsumptionDuringThePowerMonitoringIntervalPage : AverageActivePowerConsumptionDuringThePowerMonitoringIntervalPageBase
	{
		/// <summary>
		/// The ! only silences the nullable warning, so Main.StringLocalizer must be assigned
		/// before construction or the base receives null.
		/// </summary>
		public AverageActivePowerConsumptionDuringThePowerMonitoringIntervalPage() : base(Main.StringLocalizer!)
		{ }
	}
}
