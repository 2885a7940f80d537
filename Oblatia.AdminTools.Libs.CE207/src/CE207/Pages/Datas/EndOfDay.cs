/*
 * Integral data page for end-of-day values, with its version-specific layout taken from
 * Config.CreateEndOfDay.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Datas
{
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INTEGRAL/AT_LIB_NODE_END_OF_DAY", TreeNodesType.Data)]
    [AtLibraryKey("AT_LIB_NODE_END_OF_DAY_PAGE")]
    public class EndOfDay : DataPageBase
    {
        /// <summary>
        /// Apart from the layout, the strategy EndOfDay_ShiftDayToPreviousAfterReading is what sets
        /// this page apart from Current.
        /// </summary>
        public EndOfDay(DeviceVersion version) : base("AT_LIB_NODE_END_OF_DAY", Config.CreateEndOfDay(version), ReadingStrategies.EndOfDay_ShiftDayToPreviousAfterReading)
        {
        }
    }
}
