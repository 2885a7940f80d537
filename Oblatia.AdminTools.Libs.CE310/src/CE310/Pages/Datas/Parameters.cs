/*
 * Defines the parameters page in the instant data group. It combines the CE3xx network parameter
 * data from PageData.Parameters with the shared Parameters reading strategy.
 */
#region Using START

using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CE310.Consts;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using Oblatia.AdminTools.Libs.CE310.Configs;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading.Common;

using static Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Measurements.CE3xxNetworkParameters;

#endregion Using END
namespace Oblatia.AdminTools.Libs.CE310.Pages.Datas
{
    #region Class Parameters START

    [AtLibraryKey( "AT_LIB_NODE_PARAMETERS" )]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INSTANT_GROUP/AT_LIB_NODE_PARAMETERS", TreeNodesType.Data)]
    public class Parameters : DataPageBase
    {
        #region Constructors START
        public Parameters()
            : base( "AT_LIB_NODE_PARAMETERS", 
                    PageData.Parameters,
                    CEDlmsMeterCommon.CommonPages.Data.Reading.ReadingStrategies.Parameters )
        {
        }
        #endregion Constructors END

    }
    #endregion Class Parameters END

}
