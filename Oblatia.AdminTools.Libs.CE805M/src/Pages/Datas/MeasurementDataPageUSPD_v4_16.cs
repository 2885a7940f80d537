/*
 * Supplies the starting settings for five measurement pages of this device: current values,
 * end-of-day totals, end-of-month totals, load profile and network parameters. Each factory method
 * passes one fixed set of arguments to the shared CommonDataConfigUSPD builder. These are the data
 * type string, the period kind and length, four fractional digits, the chart type, the physical
 * quantities offered and any extra tag categories. The integral, profile and parameter pages also
 * pass a callback that assigns the page's default From/To window, measured back from today's local
 * midnight.
 */
using System;
using System.Linq;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE805M.Ports.Services;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Datas;

public class MeasurementDataPageUSPD_v4_16 : IMeasurementDataPage
{
    /// <summary>
    /// Profile quantities are the eight energy symbols of _physTypeGeneral followed, in the same
    /// order, by every symbol of _physTypeParameters. Editing one list without the others makes
    /// them diverge.
    /// </summary>
    private static readonly string[] _physTypeProfile = [
        "A+", "A-", "R+", "R-", "R1+", "R2+", "R3-", "R4-",
        "Ua", "Ub", "Uc", "U", "Ua^Ub", "Ub^Uc", "Uc^Ua",
        "Ia", "Ib", "Ic", "I", "Ia^Ua", "Ib^Ub", "Ic^Uc", "I^U",
        "Pa", "Pb", "Pc", "P+", "P-", "P",
        "Qa", "Qb", "Qc", "Q+", "Q-", "Q",
        "Sa", "Sb", "Sc", "S",
        "La", "Lb", "Lc", "L",
        "cosa", "cosb", "cosc", "cos",
        "tga", "tgb", "tgc", "tg",
        "f",
        "Ir",
        "Uab", "Ubc", "Uca"
    ];

    /// <summary>
    /// Used only by CreateNetworkParameters; it holds none of the eight energy symbols of
    /// _physTypeGeneral.
    /// </summary>
    private static readonly string[] _physTypeParameters = [
        "Ua", "Ub", "Uc", "U", "Ua^Ub", "Ub^Uc", "Uc^Ua",
        "Ia", "Ib", "Ic", "I", "Ia^Ua", "Ib^Ub", "Ic^Uc", "I^U",
        "Pa", "Pb", "Pc", "P+", "P-", "P",
        "Qa", "Qb", "Qc", "Q+", "Q-", "Q",
        "Sa", "Sb", "Sc", "S",
        "La", "Lb", "Lc", "L",
        "cosa", "cosb", "cosc", "cos",
        "tga", "tgb", "tgc", "tg",
        "f",
        "Ir",
        "Uab", "Ubc", "Uca"
    ];

    /// <summary>
    /// Energy symbols shared by the current, end-of-day and end-of-month pages.
    /// </summary>
    private static readonly string[] _physTypeGeneral = [
        "A+", "A-", "R+", "R-", "R1+", "R2+", "R3-", "R4-"
    ];

    /// <summary>
    /// Current values are instantaneous, so no period length is passed; both the MDI category and
    /// the tariff category are offered.
    /// </summary>
    public MeasurementPageData CreateCurrent(ObservableValue observableValue, Runtime runtime) => 
        _commonData.CreateMeasPageData(
            observableValue,
            runtime,
            dataType: "DT_CURRENT",
            measurementDateTimePeriodKind: MeasurementDateTimePeriodKind.Instant,
            dateTimePeriodValue: null,
            countFractionalDigits: 4,
            chartType: MeasurementChartType.Instantaneous,
            physTypeSymbols: PhysicalTypes.GetPhysTypes(_physTypeGeneral),
            otherCats:
            [
                DatasPageHelper.CreateMdiEnumCategory(MdiNumbers, "TAG_CAT_MDI"),
                DatasPageHelper.CreateTariffs(TariffsNumbers)
            ]
        );

    /// <summary>
    /// CreateEndOfMonth also uses DT_INTEGRAL. The two are told apart later only by the period
    /// kind: Day here, Month there.
    /// </summary>
    public MeasurementPageData CreateEndOfDay(ObservableValue observableValue, Runtime runtime) => 
        _commonData.CreateMeasPageData(
            observableValue,
            runtime,
            dataType: "DT_INTEGRAL",
            measurementDateTimePeriodKind: MeasurementDateTimePeriodKind.Day,
            dateTimePeriodValue : 1,
            countFractionalDigits : 4,
            chartType : MeasurementChartType.Integral,
            physTypeSymbols : PhysicalTypes.GetPhysTypes(_physTypeGeneral),
            otherCats :
            [
                DatasPageHelper.CreateMdiEnumCategory(MdiNumbers, "TAG_CAT_MDI"),
                DatasPageHelper.CreateTariffs(TariffsNumbers)
            ],
            (pageData) =>
            {
                // The default window is the whole previous day: on the 10th at any hour, From is
                // the 9th at 00:00 and To is the 10th at 00:00.
                pageData.From = DateTime.Now.Date.AddDays(-1);
                pageData.To = DateTime.Now.Date;
            }
        );

    public MeasurementPageData CreateEndOfMonth(ObservableValue observableValue, Runtime runtime) => 
        _commonData.CreateMeasPageData(
            observableValue,
            runtime,
            dataType: "DT_INTEGRAL",
            measurementDateTimePeriodKind: MeasurementDateTimePeriodKind.Month,
            dateTimePeriodValue: 1,
            countFractionalDigits: 4,
            chartType: MeasurementChartType.Integral,
            physTypeSymbols: PhysicalTypes.GetPhysTypes(_physTypeGeneral),
            otherCats :
            [
                DatasPageHelper.CreateMdiEnumCategory(MdiNumbers, "TAG_CAT_MDI"),
                DatasPageHelper.CreateTariffs(TariffsNumbers)
            ],
            (pageData) =>
            {
                // On the 15th, From is the 15th of the previous month at 00:00. AddMonths clamps
                // to the month's end, so the 31st after a 30-day month gives the 30th.
                pageData.From = DateTime.Now.Date.AddMonths(-1);
                pageData.To = DateTime.Now.Date;
            }
        );

    /// <summary>
    /// Profile page: a 60-second period, all profile symbols, and the MDI category only, with no
    /// tariffs.
    /// </summary>
    public MeasurementPageData CreateProfile(ObservableValue observableValue, Runtime runtime) => 
        _commonData.CreateMeasPageData(
            observableValue,
            runtime,
            dataType: "DT_INTERVAL",
            measurementDateTimePeriodKind: MeasurementDateTimePeriodKind.Sec,
            dateTimePeriodValue: 60,
            countFractionalDigits: 4,
            chartType: MeasurementChartType.Integral,
            physTypeSymbols: PhysicalTypes.GetPhysTypes(_physTypeProfile),
            otherCats:
            [
                DatasPageHelper.CreateMdiEnumCategory(MdiNumbers, "TAG_CAT_MDI")
            ],
            (pageData) =>
            {
                // Both ends are anchored to today's midnight rather than the current time. The
                // default window is therefore the last hour of yesterday, 23:00 to 00:00.
                pageData.From = DateTime.Now.Date.AddMinutes(-60);
                pageData.To = DateTime.Now.Date;
            }
        );

    /// <summary>
    /// The 30-second period may later be replaced by LoadAdditionalData and UpdateDateTimePeriod in
    /// the page base.
    /// </summary>
    public MeasurementPageData CreateNetworkParameters(ObservableValue observableValue, Runtime runtime) => 
        _commonData.CreateMeasPageData(
            observableValue,
            runtime,
            dataType: "DT_PARAMETERS",
            measurementDateTimePeriodKind: MeasurementDateTimePeriodKind.Sec,
            dateTimePeriodValue: 30,
            countFractionalDigits: 4,
            chartType: MeasurementChartType.Instantaneous,
            physTypeSymbols: PhysicalTypes.GetPhysTypes(_physTypeParameters),
            otherCats:
            [
                DatasPageHelper.CreateMdiEnumCategory(MdiNumbers, "TAG_CAT_MDI")
            ],
            (pageData) =>
            {
                // As with the profile, the window ends at today's midnight, so it covers 23:30 to
                // 00:00.
                pageData.From = DateTime.Now.Date.AddMinutes(-30);
                pageData.To = DateTime.Now.Date;
            }
        );

    /// <summary>
    /// Instance initializers run before the constructor, so the builder is ready when any Create
    /// method is called, even though it is declared last.
    /// </summary>
    private readonly CommonDataConfigUSPD _commonData = new CommonDataConfigUSPD();
    /// <summary>
    /// Tariff indices 0 through 7, eight values in all.
    /// </summary>
    private static readonly int[] TariffsNumbers =  Enumerable.Range(0, 8).ToArray();
    /// <summary>
    /// MDI indices 0 through 3999, 4000 values, offered as the enum category on every page.
    /// </summary>
    private static readonly int[] MdiNumbers = Enumerable.Range(0, 4000).ToArray();
}
