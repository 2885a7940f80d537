/*
 * A daily-snapshot page on DataPageBase that combines Configs.PageData.EndOfDay with a reading
 * strategy named for shifting the day back after reading.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading;

namespace Oblatia.AdminTools.Libs.CE208.Pages.Datas
{
    [AtLibraryKey("AT_LIB_NODE_END_OF_DAY_PAGE")]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INTEGRAL/AT_LIB_NODE_END_OF_DAY", DataModel.TreeNodesType.TN_DeviceTableView)]
    public class EndOfDay : DataPageBase
    {
        /// <summary>
        /// The key argument matches the final segment of the AtNode path.
        /// </summary>
        public EndOfDay() : base("AT_LIB_NODE_END_OF_DAY", Configs.PageData.EndOfDay, ReadingStrategies.EndOfDay_ShiftDayToPreviousAfterReading) { }
    }
}
