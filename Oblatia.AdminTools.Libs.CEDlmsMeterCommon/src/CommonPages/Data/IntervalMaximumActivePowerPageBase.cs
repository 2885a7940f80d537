/*
 * Builds the data page for interval maximum active power: a single measured quantity over a months
 * period with a mixed chart, read with the shared no-tariff strategy wrapped in an end-of-month
 * shift. The constructor hands the page key, the page data and a static reading strategy straight
 * to DataPageBase.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Layouts;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using static Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils.Definitions;
using Oblatia.AdminTools.Shared.Fluent;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data {
    public class IntervalMaximumActivePowerPageBase : DataPageBase {
        public IntervalMaximumActivePowerPageBase(
                ICEStringLocalizer localizer)
                : base("AT_INTERVAL_MAXIMUM_ACTIVE_POWER",
                        CreatePageData(localizer),
                        ReadingStrategy) {

        }

        /// <summary>
        /// Builds the page data in one expression, and Do applies each adjustment to the created
        /// object before it is returned.
        /// </summary>
        private static MeasurementPageData CreatePageData(ICEStringLocalizer localizer) {
            return new MeasurementPageData(
                "DT_INTEGRAL",
                MeasurementDateTimePeriodKind.MonthsPeriod,
                1,
                2,
                MeasurementChartType.Mixed,
                new[] {
                    PhysTypes.PmaxPeriod.Create(localizer).Do((x) => {
                        // Replaces the short caption, which Create took from the ".short" key,
                        // with the full localized caption so that both show the same text.
                        x.ShortCaption = x.Caption;
                    })
                }).
                Do((x) => {
                    // Applies the shared layout only after the page data and its quantity list
                    // exist, because the layout is configured on the finished object.
                    Layouts.Common.Configure(localizer, x);
                });
        }

        /// <summary>
        /// Static initializers run before any instance constructor, so this strategy is ready when
        /// the constructor passes it to the base class.
        /// </summary>
        private static ReadingStrategy ReadingStrategy { get; } = 
                ReadingStrategies.Decorated_EndOfMonthShift(ReadingStrategies.WithoutTariffs);
    }
}
