/*
 * Builds the end-of-month integral data page for CE307. The constructor chooses the measurement
 * layout by device version. It pairs that layout with the default physical-type-tag strategy
 * wrapped in an end-of-month shift decorator. Both go to DataPageBase along with the node key.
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
    /// Both SPODES versions use ThreePhasesMetersFactories instead of the EndOfMonthCommonFactory
    /// builders listed in Configs.PageData; SMPM v1 uses EndOfMonthCommonFactory.CreateSMPM1. The
    /// final Match argument supplies an empty MeasurementPageData as the default.
    /// </summary>
    [AtLibraryKey("AT_LIB_NODE_END_OF_MONTH_PAGE")]
    [AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INTEGRAL/AT_LIB_NODE_END_OF_MONTH", TreeNodesType.Measurements)]
    public class EndOfMonth : DataPageBase
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="version">Версия устройства.</param>
        public EndOfMonth(DeviceVersion version)
            : base(
                "AT_LIB_NODE_END_OF_MONTH",
                  version.Match(
                    new()
                    {
                        { Consts.Symbols.Versions.SPODESv2, () => ThreePhasesMetersFactories.EndOfMonthSPODESv2(Main.StringLocalizer, 4) },
                        { Consts.Symbols.Versions.SPODESv4, () => ThreePhasesMetersFactories.EndOfMonthSPODESv4(Main.StringLocalizer, 4) },
                        { Consts.Symbols.Versions.SMPMv1, () => EndOfMonthCommonFactory.CreateSMPM1(Main.StringLocalizer, 4) },
                    },
                    () => new MeasurementPageData()),
                 ReadingStrategies.Decorated_EndOfMonthShift(PhysTypeTagsMetaStrategy.Default))
        {
        }
    }
}
