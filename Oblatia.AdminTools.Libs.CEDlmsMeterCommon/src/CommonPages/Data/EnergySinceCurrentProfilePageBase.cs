/*
 * Defines a data page that reads four energy measurements, Wai, Wae, Wri and Wre, from the meter
 * as DT_CURRENT data over a day period. DataPageBase stores the model under this page's own key
 * and reads it through one strategy shared by all instances.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading.Common;
using static Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils.Definitions.PhysTypes;
using static Oblatia.AdminTools.Shared.Fluent.Extensions;
namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data
{
    public class EnergySinceCurrentProfilePageBase : DataPageBase
    {
        public EnergySinceCurrentProfilePageBase(ICEStringLocalizer localizer)
            : base(
                "AT_LIB_NODE_DATA_OTHER_ENERGY_SINCE_THE_BEGINNING_OF_THE_CURRENT_PROFILE_AVERAGING_INTERVAL_PAGE",
                CreatePageData(localizer),
                ReadingStrategy)
        {
        }

        /// <summary>
        /// Sharing one strategy object is possible because Exchange gives it a fresh copy of the
        /// data, with UTC bounds, on each read.
        /// </summary>
        private static ReadingStrategy ReadingStrategy { get; } = new PhysTypeTagsCombinationStrategy();

        /// <summary>
        /// The Day period kind means Exchange skips its no-records warning. Do runs
        /// Layouts.Common.Configure on the finished model, so the configuration sees all four phys
        /// types.
        /// </summary>
        private static MeasurementPageData CreatePageData(ICEStringLocalizer localizer) =>
            new MeasurementPageData(
                    DataType: "DT_CURRENT",
                    TimePeriodKind: MeasurementDateTimePeriodKind.Day,
                    DateTimePeriodValue: null,
                    Fraction: 2,
                    ChartType: MeasurementChartType.Default,
                    PhysTypes: new MeasurementPhysType[]
                    {
                        Wai.Create(localizer), Wae.Create(localizer), Wri.Create(localizer), Wre.Create(localizer)
                    },
                    Array.Empty<MeasurementTagCategory>())
                .Do(x => Layouts.Common.Configure(localizer, x));
    }
}
