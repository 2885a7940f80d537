using Oblatia.AdminTools.Libs.C401.Pages.Datas;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading.Common;

namespace Oblatia.AdminTools.Libs.CE401.Pages.Datas
{
	/// <summary>
	/// The page of Configs.PageData.Current (three-phase SPODES v4 data), as the other DLMS libraries show it.
	/// </summary>
	[AtLibraryKey("AT_LIB_NODE_CURRENT_PAGE")]
	[AtNodeAttribute("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INSTANT_GROUP/AT_LIB_NODE_CURRENT", DataModel.TreeNodesType.MeasurementNode)]
	public class Current : DataPageBase
	{
		public Current() : base("AT_LIB_NODE_CURRENT", Configs.PageData.Current, PhysTypeTagsMetaStrategy.Default)
		{
		}
	}
}
