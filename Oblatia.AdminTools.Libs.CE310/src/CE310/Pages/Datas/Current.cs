/*
 * Defines the current page in the instant data group. The constructor passes the node key, the
 * data from PageData.Current (rebuilt on each read of that property) and the default physical-type
 * tag strategy. Unlike the pages under the data 'other' node, it carries no AtDeviceVersion
 * attribute.
 */
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CE310.Consts;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using Oblatia.AdminTools.Libs.CE310.Configs;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading.Common;
using static Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Measurements.ThreePhasesMetersFactories;



namespace Oblatia.AdminTools.Libs.CE310.Pages.Datas
{

    [AtLibraryKey( "AT_LIB_NODE_CURRENT_PAGE" )]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INSTANT_GROUP/AT_LIB_NODE_CURRENT", TreeNodesType.Data)]
    public class Current : DataPageBase
    {
        public Current()
            : base( "AT_LIB_NODE_CURRENT", 
                    PageData.Current,
                    PhysTypeTagsMetaStrategy.Default )
        {
        }
    }
}
