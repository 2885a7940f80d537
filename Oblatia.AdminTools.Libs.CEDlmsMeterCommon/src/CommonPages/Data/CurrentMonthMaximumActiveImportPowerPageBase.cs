/*
 * Defines a data page that reads a single measurement, PI_max, from the meter as DT_CURRENT data
 * over a day period. It passes DataPageBase a prebuilt page model, a storage key and a reading
 * strategy shared by every instance.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading.Common;
using static Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils.Definitions.PhysTypes;
using static Oblatia.AdminTools.Shared.Fluent.Extensions;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;

public class CurrentMonthMaximumActiveImportPowerPageBase : DataPageBase
{
    /// <summary>
    /// DataPageBase's Load and Save use this key string to persist the page. If it changes, Load
    /// finds nothing saved and returns without restoring earlier selections.
    /// </summary>
    public CurrentMonthMaximumActiveImportPowerPageBase(ICEStringLocalizer localizer)
        : base(
            "AT_CURRENT_MONTH_MAXIMUM_ACTIVE_IMPORT_POWER",
            CreatePageData(localizer),
            ReadingStrategy)
    {
    }

    private static ReadingStrategy ReadingStrategy { get; } = new PhysTypeTagsCombinationStrategy();

    /// <summary>
    /// This method is static because it runs in the base-constructor argument list, before the
    /// instance exists. It supplies no tag categories, so Load has only phys-type selections to
    /// restore.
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
                    PI_max.Create(localizer)
                },
                Array.Empty<MeasurementTagCategory>())
            .Do(x => Layouts.Common.Configure(localizer, x));
}
