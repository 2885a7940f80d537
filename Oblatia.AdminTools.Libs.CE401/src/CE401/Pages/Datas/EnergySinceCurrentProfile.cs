/*
 * Registers the shared page for energy since the start of the current profile averaging interval.
 * It applies to both version symbols and appears as a measurement node in the data/other branch.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;

namespace Oblatia.AdminTools.Libs.CE401.Pages.Datas
{
	[AtDeviceVersion(Consts.Symbols.Versions.SPODESv2)]
	[AtDeviceVersion(Consts.Symbols.Versions.SPODESv4)]
	[AtLibraryKey("AT_LIB_NODE_DATA_OTHER_ENERGY_SINCE_THE_BEGINNING_OF_THE_CURRENT_PROFILE_AVERAGING_INTERVAL_PAGE")]
	[AtNodeAttribute(
		"AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_LIB_NODE_DATA_OTHER_ENERGY_SINCE_THE_BEGINNING_OF_THE_CURRENT_PROFILE_AVERAGING_INTERVAL_NODE",
		DataModel.TreeNodesType.MeasurementNode)]
	public class EnergySinceCurrentProfile : EnergySinceCurrentProfilePageBase
	{
		/// <summary>
		/// Only supplies the localizer to the base.
		/// </summary>
		public EnergySinceCurrentProfile() : base(Main.StringLocalizer)
		{
		}
	}
}
