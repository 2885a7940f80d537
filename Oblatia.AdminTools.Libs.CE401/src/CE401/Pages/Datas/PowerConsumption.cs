/*
 * Registers the shared power consumption page for both version symbols, as a measurement node in
 * the data/other branch, built with this library's localizer.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;

namespace Oblatia.AdminTools.Libs.CE401.Pages.Datas
{
	[AtDeviceVersion(Consts.Symbols.Versions.SPODESv2)]
	[AtDeviceVersion(Consts.Symbols.Versions.SPODESv4)]
	[AtLibraryKey("AT_LIB_NODE_DATA_OTHER_POWER_CONSUMPTION_PAGE")]
	[AtNodeAttribute(
		"AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_LIB_NODE_DATA_OTHER_POWER_CONSUMPTION_NODE",
		DataModel.TreeNodesType.MeasurementNode)]
	public class PowerConsumption : PowerConsumptionPageBase
	{
		public PowerConsumption() : base(Main.StringLocalizer)
		{
		}
	}
}
