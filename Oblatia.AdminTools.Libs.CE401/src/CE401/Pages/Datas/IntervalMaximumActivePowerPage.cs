/*
 * Registers the shared interval maximum active power page for both version symbols, as a
 * measurement node in the data/other branch, built with this library's localizer.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;

namespace Oblatia.AdminTools.Libs.CE401.Pages.Datas
{
	[AtDeviceVersion(Consts.Symbols.Versions.SPODESv2)]
	[AtDeviceVersion(Consts.Symbols.Versions.SPODESv4)]
	[AtLibraryKey("AT_INTERVAL_MAXIMUM_ACTIVE_POWER_PAGE")]
	[AtNodeAttribute(
		"AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_INTERVAL_MAXIMUM_ACTIVE_POWER_NODE",
		DataModel.TreeNodesType.MeasurementNode)]
	public class IntervalMaximumActivePowerPage : IntervalMaximumActivePowerPageBase
	{
		public IntervalMaximumActivePowerPage() : base(Main.StringLocalizer)
		{
		}
	}
}
