/*
 * Defines a data page that reads twelve measurement types from the meter as DT_CURRENT data over a
 * day period, with each short caption set equal to its full caption. A static factory builds the
 * page model, DataPageBase persists it under this page's key, and one reading strategy serves
 * every instance.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading.Common;
using static Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils.Definitions.PhysTypes;
using static Oblatia.AdminTools.Shared.Fluent.Extensions;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data
{
    public class PowerConsumptionPageBase : DataPageBase
    {
        /// <summary>
        /// Load and Save use this key to persist the page. Renaming it makes Load find nothing
        /// saved, so previously stored selections would not come back.
        /// </summary>
        public PowerConsumptionPageBase(ICEStringLocalizer localizer)
            : base(
                "AT_LIB_NODE_DATA_OTHER_POWER_CONSUMPTION_PAGE",
                CreatePageData(localizer),
                ReadingStrategy)
        {
        }

        /// <summary>
        /// This is a single PhysTypeTagsCombinationStrategy for all instances. On each Exchange,
        /// DataPageBase hands it a copy of the page data rather than the data the user sees.
        /// </summary>
        private static ReadingStrategy ReadingStrategy { get; } = new PhysTypeTagsCombinationStrategy();

        /// <summary>
        /// Each Do copies Caption into ShortCaption on the newly created phys type before the array
        /// is built, so both captions show the same text. Layouts.Common.Configure then runs on the
        /// complete model. Because the period kind is Day, Exchange does not warn when no returned
        /// record falls inside From..To.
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
                        tgAvg.Create(localizer).Do(x => x.ShortCaption = x.Caption),
                        tgMax.Create(localizer).Do(x => x.ShortCaption = x.Caption),
                        QMinPeriod.Create(localizer).Do(x => x.ShortCaption = x.Caption),
                        QMaxPeriod.Create(localizer).Do(x => x.ShortCaption = x.Caption),
                        PMinPeriod.Create(localizer).Do(x => x.ShortCaption = x.Caption),
                        PMaxPeriod.Create(localizer).Do(x => x.ShortCaption = x.Caption),
                        SMinPeriod.Create(localizer).Do(x => x.ShortCaption = x.Caption),
                        SMaxPeriod.Create(localizer).Do(x => x.ShortCaption = x.Caption),
                        PavgMonth.Create(localizer).Do(x => x.ShortCaption = x.Caption),
                        PavgMonthPeak.Create(localizer).Do(x => x.ShortCaption = x.Caption),
                        PMax.Create(localizer).Do(x => x.ShortCaption = x.Caption),
                        PmaxDayPeak.Create(localizer).Do(x => x.ShortCaption = x.Caption)
                    },
                    Array.Empty<MeasurementTagCategory>())
                .Do(x => Layouts.Common.Configure(localizer, x));
    }
}
