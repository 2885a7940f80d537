using Oblatia.AdminTools.Libs.C401.Pages.Datas;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading.Common;

namespace Oblatia.AdminTools.Libs.CE401.Pages.Datas
{
	/// <summary>
	/// The page of Configs.PageData.Parameters (three-phase SPODES v4 data), as the other DLMS libraries show it.
	/// </summary>
	[AtLibraryKey("AT_LIB_NODE_PARAMETERS")]
	[AtNodeAttribute("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INSTANT_GROUP/AT_LIB_NODE_PARAMETERS", DataModel.TreeNodesType.MeasurementNode)]
	public class Parameters : DataPageBase
	{
		public Parameters() : base("AT_LIB_NODE_PARAMETERS", Configs.PageData.Parameters, ReadingStrategies.Parameters)
		{
		}
	}
}
