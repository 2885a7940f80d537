/*
 * An instant-parameters page on DataPageBase that pairs Configs.PageData.Parameters with the
 * Parameters reading strategy.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading;

namespace Oblatia.AdminTools.Libs.CE208.Pages.Datas
{
    [AtLibraryKey("AT_LIB_NODE_PARAMETERS")]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INSTANT_GROUP/AT_LIB_NODE_PARAMETERS", DataModel.TreeNodesType.TN_DeviceTableView)]
    public class Parameters : DataPageBase
    {
        /// <summary>
        /// The key argument is the same string as this class's AtLibraryKey and the last segment of
        /// its node path.
        /// </summary>
        public Parameters() : base("AT_LIB_NODE_PARAMETERS", Configs.PageData.Parameters, ReadingStrategies.Parameters) { }
    }
}
