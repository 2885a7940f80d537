/*
 * Instant-values page for network parameters, with its layout chosen by Config.CreateParameters
 * from the device version.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Datas
{
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INSTANT_GROUP/AT_LIB_NODE_PARAMETERS", TreeNodesType.Data)]
    [AtLibraryKey("AT_LIB_NODE_PARAMETERS")]
    public class Parameters : DataPageBase
    {
        /// <summary>
        /// Uses ReadingStrategies.Parameters rather than WithTariff, although it shares
        /// DataPageBase with Current.
        /// </summary>
        public Parameters(DeviceVersion version) : base("AT_LIB_NODE_PARAMETERS", Config.CreateParameters(version), ReadingStrategies.Parameters)
        {
        }
    }
}
