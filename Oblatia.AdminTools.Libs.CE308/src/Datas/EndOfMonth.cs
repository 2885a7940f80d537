/*
 * Declares the CE308 end-of-month data page from the end-of-month measurement set in Configs.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading.Common;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Datas
{
    [AtLibraryKey("AT_LIB_NODE_END_OF_MONTH_PAGE")]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INTEGRAL/AT_LIB_NODE_END_OF_MONTH", DataModel.TreeNodesType.DataPage)]
    public class EndOfMonth : DataPageBase
    {
        /// <summary>
        /// Uses the same end-of-day shift decorator over the default strategy as EndOfDay. Only the
        /// key and the page data differ between the two.
        /// </summary>
        public EndOfMonth() : base("AT_LIB_NODE_END_OF_MONTH", Configs.PageData.EndOfMonth,
            ReadingStrategies.Decorated_EndOfDayShift(PhysTypeTagsMetaStrategy.Default))
        {

        }
    }
}
