using Oblatia.AdminTools.Libs.C401.Pages.Datas;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading.Common;

namespace Oblatia.AdminTools.Libs.CE401.Pages.Datas
{
	/// <summary>
	/// The page of Configs.PageData.EndOfDay (three-phase SPODES v4 data), as the other DLMS libraries show it.
	/// </summary>
	[AtLibraryKey("AT_LIB_NODE_END_OF_DAY_PAGE")]
	[AtNodeAttribute("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INTEGRAL/AT_LIB_NODE_END_OF_DAY", DataModel.TreeNodesType.MeasurementNode)]
	public class EndOfDay : DataPageBase
	{
		public EndOfDay() : base("AT_LIB_NODE_END_OF_DAY", Configs.PageData.EndOfDay, ReadingStrategies.Decorated_EndOfDayShift(PhysTypeTagsMetaStrategy.Default))
		{
		}
	}
}
