/*
 * Declares the CE308 instant current data page by binding a page key, the CE308 current
 * measurement set and the default physical-type tag strategy to the shared DataPageBase.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading.Common;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Datas
{
    [AtLibraryKey("AT_LIB_NODE_CURRENT_PAGE")]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INSTANT_GROUP/AT_LIB_NODE_CURRENT", TreeNodesType.DataPage)]
    public class Current : DataPageBase
    {
        public Current() : base("AT_LIB_NODE_CURRENT", Configs.PageData.Current, PhysTypeTagsMetaStrategy.Default)
        {

        }
    }
}
