/*
 * An instant-values page built on DataPageBase from Configs.PageData.Current and the tariff
 * reading strategy. It has no AtDeviceVersion attributes.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading;

namespace Oblatia.AdminTools.Libs.CE208.Pages.Datas
{
    [AtLibraryKey("AT_LIB_NODE_CURRENT_PAGE")]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INSTANT_GROUP/AT_LIB_NODE_CURRENT", DataModel.TreeNodesType.TN_DeviceTableView)]
    public class Current : DataPageBase
    {
        /// <summary>
        /// The node key passed to the base repeats the last segment of the AtNode path.
        /// </summary>
        public Current() : base("AT_LIB_NODE_CURRENT", Configs.PageData.Current, ReadingStrategies.WithTariff) { }
    }
}
