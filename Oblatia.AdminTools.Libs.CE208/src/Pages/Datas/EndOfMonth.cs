/*
 * A monthly-snapshot page on DataPageBase that combines Configs.PageData.EndOfMonth with a
 * strategy named for shifting the month back after reading.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading;

namespace Oblatia.AdminTools.Libs.CE208.Pages.Datas
{
    [AtLibraryKey("AT_LIB_NODE_END_OF_MONTH_PAGE")]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INTEGRAL/AT_LIB_NODE_END_OF_MONTH", DataModel.TreeNodesType.TN_DeviceTableView)]
    public class EndOfMonth : DataPageBase
    {
        /// <summary>
        /// Keep the key argument in step with the final segment of the AtNode path.
        /// </summary>
        public EndOfMonth() : base("AT_LIB_NODE_END_OF_MONTH", Configs.PageData.EndOfMonth, ReadingStrategies.EndOfMonth_ShiftMonthToPreviousAfterReading) { }
    }
}
