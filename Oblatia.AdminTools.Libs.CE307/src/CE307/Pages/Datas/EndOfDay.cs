/*
 * Builds the end-of-day integral data page for CE307. The constructor chooses the measurement
 * layout by device version. It pairs that layout with a reading strategy that decorates the
 * default physical-type-tag strategy with an end-of-day shift. Both go to DataPageBase together
 * with the node key.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using static Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Measurements;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading.Common;

namespace Oblatia.AdminTools.Libs.CE307.Pages.Datas
{
    /// <summary>
    /// The SPODES cases use ThreePhasesMetersFactories rather than the EndOfDayCommonFactory
    /// builders in Configs.PageData; only SMPM v1 uses the common factory. The last Match argument
    /// yields an empty MeasurementPageData as the default.
    /// </summary>
    [AtLibraryKey("AT_LIB_NODE_END_OF_DAY_PAGE")]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INTEGRAL/AT_LIB_NODE_END_OF_DAY", TreeNodesType.Measurements)]
    public class EndOfDay : DataPageBase
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="version">Версия устройства.</param>
        public EndOfDay(DeviceVersion version)
            : base(
                "AT_LIB_NODE_END_OF_DAY",
                version.Match(
                    new()
                    {
                        { Consts.Symbols.Versions.SPODESv2, () => ThreePhasesMetersFactories.EndOfDaySPODESv2(Main.StringLocalizer, 4) },
                        { Consts.Symbols.Versions.SPODESv4, () => ThreePhasesMetersFactories.EndOfDaySPODESv4(Main.StringLocalizer, 4) },
                        { Consts.Symbols.Versions.SMPMv1, () => EndOfDayCommonFactory.CreateSMPM1(Main.StringLocalizer, 4) },
                    },
                    () => new MeasurementPageData()),
                ReadingStrategies.Decorated_EndOfDayShift(PhysTypeTagsMetaStrategy.Default))
        {
        }
    }
}
