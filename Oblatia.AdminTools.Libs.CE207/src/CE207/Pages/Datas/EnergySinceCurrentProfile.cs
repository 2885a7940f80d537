/*
 * Data page for energy since the start of the current profile averaging interval; the shared base
 * class provides its behaviour.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Datas
{
	/// <summary>
	/// Only the SPODES v2 and v4 labels are attached, as on the other pages under the DATA_OTHER
	/// node.
	/// </summary>
	[AtDeviceVersion(Consts.Symbols.Versions.SPODESv2)]
	[AtDeviceVersion(Consts.Symbols.Versions.SPODESv4)]
	[AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_LIB_NODE_DATA_OTHER_ENERGY_SINCE_THE_BEGINNING_OF_THE_CURRENT_PROFILE_AVERAGING_INTERVAL_NODE", Oblatia.AdminTools.DataModel.TreeNodesType.Data)]
	[AtLibraryKey("AT_LIB_NODE_DATA_OTHER_ENERGY_SINCE_THE_BEGINNING_OF_THE_CURRENT_PROFILE_AVERAGING_INTERVAL_PAGE")]
	public class EnergySinceCurrentProfile : EnergySinceCurrentProfilePageBase
	{
		/// <summary>
		/// The localizer has to be assigned before construction, because the ! does not stop a null
		/// reaching the base.
		/// </summary>
		public EnergySinceCurrentProfile() : base(Main.StringLocalizer!)
		{ }
	}
}
