using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;


namespace Oblatia.AdminTools.Libs.CE401.Pages.Datas
{
	/// <summary>
	/// Attributes bind this page to both SPODES versions and to its tree node under other data.
	/// </summary>
	[AtDeviceVersion(Consts.Symbols.Versions.SPODESv2)]
	[AtDeviceVersion(Consts.Symbols.Versions.SPODESv4)]
	[AtLibraryKey("AT_LIB_NODE_DATA_OTHER_CURRENT_SPECIFIC_ENERGY_PAGE")]
	[AtNodeAttribute(
		"AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_LIB_NODE_DATA_OTHER_CURRENT_SPECIFIC_ENERGY_NODE",
		DataModel.TreeNodesType.MeasurementNode)]
	public class SpecificEnergy : SpecificEnergyPageBase
	{
		/// <summary>
		/// The base receives the tariffs amount, 4 as in the other DLMS libraries.
		/// </summary>
		public SpecificEnergy() : base(Main.StringLocalizer, 4)
		{
		}
	}
}
