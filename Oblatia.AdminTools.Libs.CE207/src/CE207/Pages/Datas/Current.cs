/*
 * Instant-values page whose measurement layout Config.CreateCurrent picks from the device version.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Datas
{
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INSTANT_GROUP/AT_LIB_NODE_CURRENT", TreeNodesType.Data)]
    [AtLibraryKey("AT_LIB_NODE_CURRENT_PAGE")]
    public class Current : DataPageBase
    {
        /// <summary>
        /// WithTariff is the reading strategy here, whereas the end-of-day and end-of-month pages
        /// pass shift strategies.
        /// </summary>
        public Current(DeviceVersion version) : base("AT_LIB_NODE_CURRENT", Config.CreateCurrent(version), ReadingStrategies.WithTariff)
        {
        }
    }
}
