/*
 * Builds the CE307 instantaneous network parameters page. The constructor picks a
 * MeasurementPageData by device version. It hands that data to DataPageBase with the node key and
 * with ReadingStrategies.Parameters as its reading strategy.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading;

namespace Oblatia.AdminTools.Libs.CE307.Pages.Datas
{
    /// <summary>
    /// Both SPODES versions invoke the CE3xxNetworkParameters.Parameters delegate, which is the
    /// same one Configs.PageData.Parameters calls. SMPM v1 uses CE3xxNetworkParameters.CreateSMPM1,
    /// and the Match default yields an empty MeasurementPageData.
    /// </summary>
    [AtLibraryKey("AT_LIB_NODE_PARAMETERS")]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INSTANT_GROUP/AT_LIB_NODE_PARAMETERS", TreeNodesType.Measurements)]
    public class Parameters : DataPageBase
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="version">Версия устройства.</param>
        public Parameters(DeviceVersion version)
            : base(
                  "AT_LIB_NODE_PARAMETERS",
                  version.Match(
                new()
                {
                    { Consts.Symbols.Versions.SPODESv2, () => Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Measurements.CE3xxNetworkParameters.Parameters.Invoke(Main.StringLocalizer) },
                    { Consts.Symbols.Versions.SPODESv4, () => Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Measurements.CE3xxNetworkParameters.Parameters.Invoke(Main.StringLocalizer) },
                    { Consts.Symbols.Versions.SMPMv1, () => Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Measurements.CE3xxNetworkParameters.CreateSMPM1(Main.StringLocalizer) },
                },
                () => new MeasurementPageData()),
                  ReadingStrategies.Parameters)
        {
        }
    }
}
