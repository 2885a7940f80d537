/*
 * Instant-values data page for CE307, placed in the device tree under the instant group. It
 * chooses its measurement page data by device version and reads it with the WithTariff strategy.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading;

namespace Oblatia.AdminTools.Libs.CE307.Pages.Datas
{
    /// <summary>
    /// Instant values page, laid out by Configs.PageData per version.
    /// </summary>
    [AtLibraryKey("AT_LIB_NODE_CURRENT_PAGE")]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INSTANT_GROUP/AT_LIB_NODE_CURRENT", TreeNodesType.Measurements)]
    public class Current : DataPageBase
    {
        /// <summary>
        /// Match runs only the lambda for this device's version, and each Configs property builds
        /// new data when it is read. A version not listed in the table gets an empty
        /// MeasurementPageData.
        /// </summary>
        public Current(DeviceVersion version)
            : base(
                "AT_LIB_NODE_CURRENT",
                version.Match(
                    new()
                    {
                        { Consts.Symbols.Versions.SPODESv2, () => Configs.PageData.SPODES2.Current },
                        { Consts.Symbols.Versions.SPODESv4, () => Configs.PageData.SPODES4.Current },
                        { Consts.Symbols.Versions.SMPMv1, () => Configs.PageData.SMPM.Current },
                    },
                    () => new MeasurementPageData()),
                ReadingStrategies.WithTariff)
        {
        }
    }
}
