/*
 * Defines a data page whose constructor gives the base page a fixed title key, a measurement
 * description and a reading strategy. The description asks for integral data over a months period.
 * It lists nine physical types, from tg maximum through the S, P and Q minimum and maximum to the
 * two average-power values, and each type's short caption is overwritten by its full caption. The
 * common layout is then applied to it. Reading uses the tariffless strategy wrapped in the
 * end-of-month shift decorator.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Layouts;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading;
using static Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils.Definitions;
using Oblatia.AdminTools.Shared.Fluent;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data {
    /// <summary>
    /// Monthly load page with min/max of tg, S, P and Q plus average monthly power values.
    /// </summary>
    public class MonthlyLoadPageBase : DataPageBase {
        /// <summary>
        /// CreatePageData and the strategy are static because a base-constructor argument cannot
        /// touch instance members, so every instance gets newly built page data but shares one
        /// strategy object.
        /// </summary>
        public MonthlyLoadPageBase(
                ICEStringLocalizer localizer)
                : base("AT_LIB_NODE_DATA_OTHER_MONTHLY_LOAD_PARAMETERS_PAGE",
                        CreatePageData(localizer),
                        ReadingStrategy) {

        }

        private static MeasurementPageData CreatePageData(ICEStringLocalizer localizer) {
            // Same period setup as the interval maximum power page: integral data, months period,
            // 1 and 2.
            return new MeasurementPageData(
                "DT_INTEGRAL",
                MeasurementDateTimePeriodKind.MonthsPeriod,
                1,
                2,
                MeasurementChartType.Mixed,
                new[] {
                    PhysTypes.tgMax.Create(localizer).Do((x) => {
                        // Each of the nine types repeats this caption copy in its own Do callback,
                        // so a type added to this list needs its own copy to be labelled the same
                        // way.
                        x.ShortCaption = x.Caption;
                    }),
                    PhysTypes.SMinPeriod.Create(localizer).Do((x) => {
                        x.ShortCaption = x.Caption;
                    }),
                    PhysTypes.SMaxPeriod.Create(localizer).Do((x) => {
                        x.ShortCaption = x.Caption;
                    }),
                    PhysTypes.PMinPeriod.Create(localizer).Do((x) => {
                        x.ShortCaption = x.Caption;
                    }),
                    PhysTypes.PMaxPeriod.Create(localizer).Do((x) => {
                        x.ShortCaption = x.Caption;
                    }),
                    PhysTypes.QMinPeriod.Create(localizer).Do((x) => {
                        x.ShortCaption = x.Caption;
                    }),
                    PhysTypes.QMaxPeriod.Create(localizer).Do((x) => {
                        x.ShortCaption = x.Caption;
                    }),
                    PhysTypes.PavgMonth.Create(localizer).Do((x) => {
                        x.ShortCaption = x.Caption;
                    }),
                    PhysTypes.PavgMonthPeak.Create(localizer).Do((x) => {
                        x.ShortCaption = x.Caption;
                    })
                })
                .Do((x) => {
                    // Configure runs on the finished description, after the array of types has
                    // been passed to its constructor, so all nine types are already present when
                    // the layout is applied.
                    Layouts.Common.Configure(localizer, x);
                });
        }

        /// <summary>
        /// Same tariffless end-of-month reading as the interval maximum power page; changing one
        /// does not change the other.
        /// </summary>
        private static ReadingStrategy ReadingStrategy { get; } =
                ReadingStrategies.Decorated_EndOfMonthShift(ReadingStrategies.WithoutTariffs);
    }
}
