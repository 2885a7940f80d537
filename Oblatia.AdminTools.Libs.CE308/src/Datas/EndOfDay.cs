/*
 * Declares the CE308 end-of-day data page. It reads the end-of-day measurement set from Configs
 * with a strategy that wraps the default one.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading.Common;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Datas
{
    [AtLibraryKey("AT_LIB_NODE_END_OF_DAY_PAGE")]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INTEGRAL/AT_LIB_NODE_END_OF_DAY", DataModel.TreeNodesType.DataPage)]
    public class EndOfDay : DataPageBase
    {
        /// <summary>
        /// The end-of-day shift decorator is layered over the default strategy, and EndOfMonth uses
        /// the same combination.
        /// </summary>
        public EndOfDay() : base("AT_LIB_NODE_END_OF_DAY", Configs.PageData.EndOfDay, 
            ReadingStrategies.Decorated_EndOfDayShift(PhysTypeTagsMetaStrategy.Default))
        {

        }
    }
}
