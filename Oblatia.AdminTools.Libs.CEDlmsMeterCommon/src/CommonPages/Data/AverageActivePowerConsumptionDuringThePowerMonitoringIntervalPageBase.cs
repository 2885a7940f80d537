/*
 * Sets up a data page that reads the average active power of the previous and current monitoring
 * intervals as current values over a day period. The constructor passes DataPageBase a fixed
 * storage key, page data from CreatePageData and a strategy; the base uses the key in Load and
 * Save and the strategy in Exchange.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading.Common;
using static Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils.Definitions.PhysTypes;
using static Oblatia.AdminTools.Shared.Fluent.Extensions;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;

/// <summary>
/// Page with the average active power of the previous and current monitoring intervals.
/// </summary>
public class AverageActivePowerConsumptionDuringThePowerMonitoringIntervalPageBase : DataPageBase
{
    /// <summary>
    /// CreatePageData runs on each constructor call, so every page owns its own quantity objects,
    /// whose Selected flags Load restores under this key.
    /// </summary>
    public AverageActivePowerConsumptionDuringThePowerMonitoringIntervalPageBase(ICEStringLocalizer localizer)
        : base(
            "AT_AVERAGE_ACTIVE_POWER_CONSUMPTION_DURING_THE_POWER_MONITORING_INTERVAL_PAGE",
            CreatePageData(localizer),
            ReadingStrategy)
    {
    }

    /// <summary>
    /// Static, so every instance of this page passes the same strategy object to the base, and
    /// Exchange gives it a fresh copy of the page data each time.
    /// </summary>
    private static ReadingStrategy ReadingStrategy { get; } = new PhysTypeTagsCombinationStrategy();

    /// <summary>
    /// Two quantities, previous interval first, so that order is kept by the page and its layouts.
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
                    PI_prev_avg.Create(localizer), PI_curr_avg.Create(localizer)
                },
                Array.Empty<MeasurementTagCategory>())
            .Do(x => Layouts.Common.Configure(localizer, x));
}
