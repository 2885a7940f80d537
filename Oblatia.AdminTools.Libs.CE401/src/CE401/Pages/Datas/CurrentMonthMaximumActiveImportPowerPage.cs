/*
 * Registers the shared current-month maximum import power page for both version symbols, as a
 * measurement node in the data/other branch.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;

namespace Oblatia.AdminTools.Libs.CE401.Pages.Datas
{
	[AtDeviceVersion(Consts.Symbols.Versions.SPODESv2)]
	[AtDeviceVersion(Consts.Symbols.Versions.SPODESv4)]
	[AtLibraryKey("AT_CURRENT_MONTH_MAXIMUM_ACTIVE_IMPORT_POWER_PAGE")]
	[AtNodeAttribute(
		"AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_CURRENT_MONTH_MAXIMUM_ACTIVE_IMPORT_POWER_NODE",
		DataModel.TreeNodesType.MeasurementNode)]
	public class CurrentMonthMaximumActiveImportPowerPage : CurrentMonthMaximumActiveImportPowerPageBase
	{
		/// <summary>
		/// Passes the library's localizer on to the common base page.
		/// </summary>
		public CurrentMonthMaximumActiveImportPowerPage() : base(Main.StringLocalizer)
		{
		}
	}
}
