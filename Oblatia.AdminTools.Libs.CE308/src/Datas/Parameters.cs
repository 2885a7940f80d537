/*
 * Declares the CE308 network parameters page. It combines the parameters measurement set from
 * Configs with the dedicated Parameters reading strategy instead of the default tag strategy.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Datas
{
    [AtLibraryKey("AT_LIB_NODE_PARAMETERS")]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INSTANT_GROUP/AT_LIB_NODE_PARAMETERS", TreeNodesType.DataPage)]
    public class Parameters : DataPageBase
    {
        public Parameters() : base("AT_LIB_NODE_PARAMETERS", Configs.PageData.Parameters, ReadingStrategies.Parameters)
        {
        }
    }
}
