/*
 * Data page for the current month's maximum active import power; the base class does all the work
 * with the module's string localizer.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Datas
{
	/// <summary>
	/// Listed for the two SPODES versions only; SMPM v1 has no attribute here.
	/// </summary>
	[AtDeviceVersion(Consts.Symbols.Versions.SPODESv2)]
	[AtDeviceVersion(Consts.Symbols.Versions.SPODESv4)]
	[AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_CURRENT_MONTH_MAXIMUM_ACTIVE_IMPORT_POWER_NODE", Oblatia.AdminTools.DataModel.TreeNodesType.Data)]
	[AtLibraryKey("AT_CURRENT_MONTH_MAXIMUM_ACTIVE_IMPORT_POWER_PAGE")]
	public class CurrentMonthMaximumActiveImportPowerPage : CurrentMonthMaximumActiveImportPowerPageBase
	{
		/// <summary>
		/// Main.StringLocalizer must already be set, since the ! only suppresses the nullable
		/// warning.
		/// </summary>
		public CurrentMonthMaximumActiveImportPowerPage() : base(Main.StringLocalizer!)
		{ }
	}
}
