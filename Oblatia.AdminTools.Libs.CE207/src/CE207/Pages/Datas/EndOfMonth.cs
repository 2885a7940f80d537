/*
 * Integral data page for end-of-month values, with its version-specific layout taken from
 * Config.CreateEndOfMonth.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Datas
{
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INTEGRAL/AT_LIB_NODE_END_OF_MONTH", TreeNodesType.Data)]
    [AtLibraryKey("AT_LIB_NODE_END_OF_MONTH_PAGE")]
    public class EndOfMonth : DataPageBase
    {
        /// <summary>
        /// The strategy EndOfMonth_ShiftMonthToPreviousAfterReading is the only other difference
        /// from EndOfDay besides the layout.
        /// </summary>
        public EndOfMonth(DeviceVersion version) : base("AT_LIB_NODE_END_OF_MONTH", Config.CreateEndOfMonth(version), ReadingStrategies.EndOfMonth_ShiftMonthToPreviousAfterReading)
        {
        }
    }
}
