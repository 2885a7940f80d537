/*
 * Builds the MeasurementPageData objects that measurement pages start from: the data type symbol,
 * the period kind and length, the chart type, the physical quantities and the tag categories.
 * Shared helpers create tariff and phase tag categories and the phys type sets. Nested static
 * factory classes combine these per page kind (current values, end of day, end of month, interval
 * profile, network parameters) and per meter variant. Every page built here goes through
 * Common.Configure with the caller's localizer, and several factories then set MetricPrefix to
 * Kilo on the result. Each call constructs a new page and new tag collections, and any date ranges
 * are taken from the clock at call time.
 */
using System.Runtime.CompilerServices;
using CommunityToolkit.Mvvm.Input;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Layouts;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using static Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils.Definitions;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.AdminTools.Shared.Fluent;
using Oblatia.Cloud.Primitives;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data
{
    /// <summary>
    /// Has no fields, so its nested factories keep no state between calls and can be called in any
    /// order with any localizer.
    /// </summary>
    public static class Measurements
    {


        /// <summary>
        /// Wraps the single category from CreateTariffs in a one-element array, which is the shape
        /// the tags parameter of MeasurementPageData takes. For count 3 the array holds one
        /// category with tags T0, T1, T2 and T3.
        /// </summary>
        public static MeasurementTagCategory[] CreateTariffsTagCategories(ICEStringLocalizer localizer, int count)
        {
            return [CreateTariffs(localizer, count)];
        }

        /// <summary>
        /// Builds one category that mixes phase tags and tariff tags. The category symbol is
        /// TAG_CAT_TARIFF, so only the Meta value on each tag separates a phase tag (TAG_CAT_PHASE)
        /// from a tariff tag. With tariffCount 2 the tags are PHASE_A, PHASE_B, PHASE_C, T0, T1 and
        /// T2. Zero leaves T0 as the only tariff tag, and a negative count makes Enumerable.Range
        /// throw ArgumentOutOfRangeException.
        /// </summary>
        public static MeasurementTagCategory[] Create3PhasesPseudoCategory(ICEStringLocalizer localizer, int tariffCount)
        {

            // Here the symbol is set through the initializer and the caption comes from a
            // localizer key, while CreateTariffs passes the symbol to the constructor and takes
            // its caption from Resources.
            var tagCategory = new MeasurementTagCategory()
            {
                Symbol = "TAG_CAT_TARIFF",
                Caption = localizer["PseudoTagCategoryCaption"],
            };

            var tags = new System.Collections.ObjectModel.ObservableCollection<MeasurementDataTag>();

            // Phase tags are added first and none of them is selected. Each caption is looked up
            // with the same key as the tag name.
            tags.Add(new MeasurementDataTag("PHASE_A") { Caption = localizer["PHASE_A"], Meta = "TAG_CAT_PHASE" });
            tags.Add(new MeasurementDataTag("PHASE_B") { Caption = localizer["PHASE_B"], Meta = "TAG_CAT_PHASE" });
            tags.Add(new MeasurementDataTag("PHASE_C") { Caption = localizer["PHASE_C"], Meta = "TAG_CAT_PHASE" });

            // T0 is the only tag created with Selected set; the tariff tags added in the loop keep
            // the default.
            tags.Add(new MeasurementDataTag("T0") { Caption = localizer["T0"], Selected = true, Meta = "TAG_CAT_TARIFF" });

            // Range(1, tariffCount) yields 1 through tariffCount, so the numbering continues after
            // T0 without a gap. Each caption uses the key that matches the tag name; for example,
            // x = 3 builds tag T3 with the caption from localizer["T3"].
            foreach (MeasurementDataTag tag in Enumerable.Range(1, tariffCount).Select(x => new MeasurementDataTag($"T{x}") { Meta = "TAG_CAT_TARIFF", Caption = localizer[$"T{x}"] }))
            {
                tags.Add(tag);
            }

            // The collection is assigned only after every tag has been added.
            tagCategory.Tags = tags;

            return [tagCategory];
        }


        /// <summary>
        /// Tariff-only counterpart of Create3PhasesPseudoCategory: T0 plus T1 through Tcount, all
        /// with Meta TAG_CAT_TARIFF. For count 4 that gives five tags, T0 to T4, with only T0
        /// selected. Zero gives just T0, and a negative count throws from Enumerable.Range.
        /// </summary>
        public static MeasurementTagCategory CreateTariffs(ICEStringLocalizer localizer, int count)
        {
            // The category caption comes from the Resources class rather than from the localizer
            // passed in, while the tag captions below still use the localizer.
            var tagCategory = new MeasurementTagCategory("TAG_CAT_TARIFF")
            {
                Caption = Resources.Tariff,
            };

            var tags = new System.Collections.ObjectModel.ObservableCollection<MeasurementDataTag>();

            // As in Create3PhasesPseudoCategory, T0 is the only tag created with Selected set.
            tags.Add(new MeasurementDataTag("T0") { Caption = localizer["T0"], Selected = true, Meta = "TAG_CAT_TARIFF" });

            foreach (MeasurementDataTag tag in Enumerable.Range(1, count).Select(x => new MeasurementDataTag($"T{x}") { Caption = localizer[$"T{x}"], Meta = "TAG_CAT_TARIFF" }))
            {
                tags.Add(tag);
            }

            tagCategory.Tags = tags;

            return tagCategory;
        }

        /// <summary>
        /// Because this is an expression-bodied property, every read returns a new delegate, and
        /// every call of that delegate calls Create again on the four definitions. Wai and Wae get
        /// the extra true argument; Wri and Wre do not.
        /// </summary>
        public static System.Func<ICEStringLocalizer, MeasurementPhysType[]> CommonPhysType =>
           (ICEStringLocalizer localizer) =>
           [
               PhysTypes.Wai.Create(localizer, true),
               PhysTypes.Wae.Create(localizer, true),
               PhysTypes.Wri.Create(localizer),
               PhysTypes.Wre.Create(localizer)
           ];

        /// <summary>
        /// Same four definitions with the same arguments as CommonPhysType. The SPODES2 entry
        /// points of the nested factories call it.
        /// </summary>
        public static System.Func<ICEStringLocalizer, MeasurementPhysType[]> CommonPhysTypeSPODES2 =>
           (ICEStringLocalizer localizer) =>
           [
               PhysTypes.Wai.Create(localizer, true),
               PhysTypes.Wae.Create(localizer, true),
               PhysTypes.Wri.Create(localizer),
               PhysTypes.Wre.Create(localizer)
           ];

        /// <summary>
        /// Contents identical to CommonPhysTypeSPODES2. It is used by the SPODES4 entry points and
        /// by every method of ThreePhasesMetersFactories.
        /// </summary>
        public static System.Func<ICEStringLocalizer, MeasurementPhysType[]> CommonPhysTypeSPODES4 =>
            (ICEStringLocalizer localizer) =>
            [
                PhysTypes.Wai.Create(localizer, true),
                PhysTypes.Wae.Create(localizer, true),
                PhysTypes.Wri.Create(localizer),
                PhysTypes.Wre.Create(localizer),
            ];

        /// <summary>
        /// Same four entries again. Only the CreateSMPM1 methods of the current, end-of-day and
        /// end-of-month factories call it.
        /// </summary>
        public static System.Func<ICEStringLocalizer, MeasurementPhysType[]> CommonPhysTypeSMPM1 =>
            (ICEStringLocalizer localizer) =>
            [
                PhysTypes.Wai.Create(localizer, true),
                PhysTypes.Wae.Create(localizer, true),
                PhysTypes.Wri.Create(localizer),
                PhysTypes.Wre.Create(localizer),
            ];

        /// <summary>
        /// Central builder for the tariff-based pages. It constructs the page from the given
        /// values, lets config adjust it, and then hands it to Common.Configure with the localizer.
        /// The fraction value is passed through unchanged, and every caller in this file passes 4.
        /// When config is null, the page reaches Configure exactly as constructed.
        /// </summary>
        public static MeasurementPageData CreateMeasPageData(ICEStringLocalizer localizer, string dataTypeSymbol, MeasurementDateTimePeriodKind timePeriodKind, int? dateTimePeriodValue, byte fraction, MeasurementChartType chartType, MeasurementPhysType[] physTypes, MeasurementTagCategory[] tags, Action<MeasurementPageData> config = null)
        {

            var measPd = new MeasurementPageData(
                dataTypeSymbol: dataTypeSymbol,
                dateTimePeriodKind: timePeriodKind,
                dateTimePeriodValue: dateTimePeriodValue,
                fraction: fraction,
                chartType: chartType,
                physTypes: physTypes,
                tags: tags);

            // config runs before Configure, so values it assigns, such as From and To in the
            // end-of-day and end-of-month factories, are already on the object when Configure
            // receives it.
            config?.Invoke(measPd);

            // The method returns whatever Common.Configure returns for measPd.
            return Common.Configure(localizer, measPd);
        }

        /// <summary>
        /// Current-value pages use DT_CURRENT, period kind Static with no period value, a Table
        /// chart and tariff-only tags. The public methods differ only in the phys type set they
        /// pass.
        /// </summary>
        public static class CurrentCommonFactory
        {
            public static MeasurementPageData CreateCommon(ICEStringLocalizer localizer, int tariffsCount)
            {
                return CreateCommon(localizer, CommonPhysType(localizer), tariffsCount);
            }

            public static MeasurementPageData CreateSPODES4(ICEStringLocalizer localizer, int tariffsCount)
            {
                return CreateCommon(localizer, CommonPhysTypeSPODES4(localizer), tariffsCount);
            }

            public static MeasurementPageData CreateSPODES2(ICEStringLocalizer localizer, int tariffsCount)
            {
                return CreateCommon(localizer, CommonPhysTypeSPODES2(localizer), tariffsCount);
            }


            public static MeasurementPageData CreateSMPM1(ICEStringLocalizer localizer, int tariffsCount)
            {
                return CreateCommon(localizer, CommonPhysTypeSMPM1(localizer), tariffsCount);
            }

            /// <summary>
            /// No config callback is given, so From and To stay as the constructor and Configure
            /// leave them. Kilo is assigned after Configure has returned.
            /// </summary>
            private static MeasurementPageData CreateCommon(ICEStringLocalizer localizer, MeasurementPhysType[] pt, int tariffsCount)
            {
                return CreateMeasPageData(
                    localizer,
                    dataTypeSymbol: "DT_CURRENT",
                    timePeriodKind: MeasurementDateTimePeriodKind.Static,
                    dateTimePeriodValue: null,
                    fraction: 4,
                    chartType: MeasurementChartType.Table,
                    physTypes: pt,
                    tags: CreateTariffsTagCategories(localizer, tariffsCount))
                    .Do(x => x.MetricPrefix = MetricPrefix.Kilo);
            }
        }

        /// <summary>
        /// End-of-day pages use DT_INTEGRAL with a one-day period, chart type All and tariff-only
        /// tags. The public methods differ only in the phys type set.
        /// </summary>
        public static class EndOfDayCommonFactory
        {
            public static MeasurementPageData CreateCommon(ICEStringLocalizer localizer, int tariffsCount)
            {
                return CreateCommon(localizer, CommonPhysType(localizer), tariffsCount);
            }

            public static MeasurementPageData CreateSPODES4(ICEStringLocalizer localizer, int tariffsCount)
            {
                return CreateCommon(localizer, CommonPhysTypeSPODES4(localizer), tariffsCount);
            }

            public static MeasurementPageData CreateSPODES2(ICEStringLocalizer localizer, int tariffsCount)
            {
                return CreateCommon(localizer, CommonPhysTypeSPODES2(localizer), tariffsCount);
            }


            public static MeasurementPageData CreateSMPM1(ICEStringLocalizer localizer, int tariffsCount)
            {
                return CreateCommon(localizer, CommonPhysTypeSMPM1(localizer), tariffsCount);
            }

            /// <summary>
            /// Passes its date range through config, so the range is on the page before
            /// Common.Configure runs. Kilo is set on Configure's result afterwards.
            /// </summary>
            private static MeasurementPageData CreateCommon(ICEStringLocalizer localizer, MeasurementPhysType[] pt, int tariffsCount)
            {
                return CreateMeasPageData(
                    localizer,
                    dataTypeSymbol: "DT_INTEGRAL",
                    timePeriodKind: MeasurementDateTimePeriodKind.Days,
                    dateTimePeriodValue: 1,
                    fraction: 4,
                    chartType: MeasurementChartType.All,
                    physTypes: pt,
                    tags: CreateTariffsTagCategories(localizer, tariffsCount),
                    config: (o) =>
                    {
                        // Both ends are local midnights taken at call time. If the call runs at
                        // 15:20 on the 10th, From is the 3rd at 00:00 and To is the 10th at 00:00,
                        // so To is today's midnight rather than the current time.
                        o.From = DateTime.Now.Date.AddDays(-7);
                        o.To = DateTime.Now.Date;
                    })
                    .Do(x => x.MetricPrefix = MetricPrefix.Kilo);
            }
        }

        /// <summary>
        /// Same layout as the end-of-day factory, but with period kind Months and a six-month
        /// default range.
        /// </summary>
        public static class EndOfMonthCommonFactory
        {
            public static MeasurementPageData CreateCommon(ICEStringLocalizer localizer, int tariffsCount)
            {
                return CreateCommon(localizer, CommonPhysType(localizer), tariffsCount);
            }

            public static MeasurementPageData CreateSPODES4(ICEStringLocalizer localizer, int tariffsCount)
            {
                return CreateCommon(localizer, CommonPhysTypeSPODES4(localizer), tariffsCount);
            }

            public static MeasurementPageData CreateSPODES2(ICEStringLocalizer localizer, int tariffsCount)
            {
                return CreateCommon(localizer, CommonPhysTypeSPODES2(localizer), tariffsCount);
            }


            public static MeasurementPageData CreateSMPM1(ICEStringLocalizer localizer, int tariffsCount)
            {
                return CreateCommon(localizer, CommonPhysTypeSMPM1(localizer), tariffsCount);
            }

            private static MeasurementPageData CreateCommon(ICEStringLocalizer localizer, MeasurementPhysType[] pt, int tariffsCount)
            {
                return CreateMeasPageData(
                        localizer,
                        dataTypeSymbol: "DT_INTEGRAL",
                        timePeriodKind: MeasurementDateTimePeriodKind.Months,
                        dateTimePeriodValue: 1,
                        fraction: 4,
                        chartType: MeasurementChartType.All,
                        physTypes: pt,
                        tags: CreateTariffsTagCategories(localizer, tariffsCount),
                        config: (o) =>
                        {
                            // AddMonths keeps the day number where possible and clamps it to the
                            // end of shorter months. A call on 31 August gives a From on the last
                            // day of February at 00:00, and To is 31 August at 00:00.
                            o.From = DateTime.Now.Date.AddMonths(-6);
                            o.To = DateTime.Now.Date;
                        })
                        .Do(x => x.MetricPrefix = MetricPrefix.Kilo);
            }
        }

        /// <summary>
        /// Interval profile pages use DT_INTERVAL with 60-minute periods, chart type All, no tags,
        /// and a range from yesterday's midnight to now.
        /// </summary>
        public static class ProfileCommonFactory
        {
            /// <summary>
            /// Delegates to CreateSMPM, which offers only Wai and leaves MetricPrefix as Configure
            /// produced it, unlike Create.
            /// </summary>
            public static MeasurementPageData CreateSMPM1(ICEStringLocalizer localizer)
            {
                return CreateSMPM(localizer);
            }

            /// <summary>
            /// Builds one phys type for each ProfileConfiguration value whose name is also a
            /// PhysType name. The result is then configured and set to Kilo.
            /// </summary>
            public static MeasurementPageData Create(ICEStringLocalizer localizer)
            {
                const MetricPrefix metricPrefix = MetricPrefix.Kilo;

                ICEStringLocalizer localizerCopy = localizer;

                var measPd = new MeasurementPageData(
                    dataTypeSymbol: "DT_INTERVAL",
                    dateTimePeriodKind: MeasurementDateTimePeriodKind.Minute,
                    dateTimePeriodValue: 60,
                    fraction: 4,
                    chartType: MeasurementChartType.All,
                    physTypes: [.. Enum.GetValues<ProfileConfiguration>()
                    .Select(profileConfigurationPhysType =>
                    {
                        // The mapping goes by name. The ToString text of the ProfileConfiguration
                        // value must parse as a PhysType, and this TryParse overload is
                        // case-sensitive. Values with no matching PhysType fall through to the
                        // null return and are removed by the Where below.
                        if (Enum.TryParse(profileConfigurationPhysType.ToString(), out PhysType physType))
                        {
                            // Any exception from GetDefinition, Create or the caption lookup is
                            // swallowed by the empty catch. That value is then dropped instead of
                            // failing the whole page.
                            try
                            {
                                return PhysTypes.GetDefinition(physType).Create(localizerCopy, true).Do(measPhysType =>
                                {
                                    // The caption comes from the ProfileConfiguration value
                                    // through i18n rather than from the PhysType definition.
                                    // ShortCaption is cleared, so only this caption remains on the
                                    // object.
                                    measPhysType.Caption = i18n.GetLocalCaption(profileConfigurationPhysType, localizerCopy);
                                    measPhysType.ShortCaption = null;
                                });
                            }
                            catch
                            {
                            }
                        }

                        // The null-forgiving operator only silences the nullable warning. The
                        // Where that follows strips these entries, so physTypes holds only
                        // successful conversions and is empty if none match.
                        return null!;
                    })
                    .Where(x => x != null)],
                    tags: [])
                    {
                        // From is yesterday's local midnight and To is the current moment. For a
                        // call at 14:30 the window therefore spans 38.5 hours.
                        From = DateTime.Now.Date.AddDays(-1),
                        To = DateTime.Now
                    };

                // This passes the page through Common.Configure; the Kilo prefix is set only
                // afterwards, on the result.
                var measurementsPageData = Common.Configure(localizer, measPd);

                return measurementsPageData.Do(x => x.MetricPrefix = metricPrefix);
            }

            /// <summary>
            /// Single-quantity profile page with only Wai and the same 60-minute period and range
            /// as Create. No MetricPrefix is set here.
            /// </summary>
            public static MeasurementPageData CreateSMPM(ICEStringLocalizer localizer)
            {

                var measPd = new MeasurementPageData(
                    dataTypeSymbol: "DT_INTERVAL",
                    dateTimePeriodKind: MeasurementDateTimePeriodKind.Minute,
                    dateTimePeriodValue: 60,
                    fraction: 4,
                    chartType: MeasurementChartType.All,
                    physTypes: [PhysTypes.Wai.Create(localizer, true)],
                    tags: [])
                {
                    From = DateTime.Now.Date.AddDays(-1),
                    To = DateTime.Now
                };

                return Common.Configure(localizer, measPd);
            }
        }


        /// <summary>
        /// Network parameter snapshots use DT_PARAMETERS, period kind Static, a Table chart and no
        /// tags.
        /// </summary>
        public static class CE2xxNetworkParameters
        {

            public static MeasurementPageData CreateSMPM1(ICEStringLocalizer localizer)
            {
                return CreateSMPM(localizer);
            }

            /// <summary>
            /// Nine quantities, each marked Selected through Do after Create returns rather than
            /// through a Create argument.
            /// </summary>
            private static MeasurementPageData CreateSMPM(ICEStringLocalizer localizer)
            {
                return Common.Configure(localizer,
                    new MeasurementPageData(
                    dataTypeSymbol: "DT_PARAMETERS",
                    dateTimePeriodKind: MeasurementDateTimePeriodKind.Static,
                    dateTimePeriodValue: null,
                    fraction: 4,
                    chartType: MeasurementChartType.Table,
                    physTypes:
                    [
                        PhysTypes.U.Create(localizer).Do(x=>x.Selected = true),
                        PhysTypes.I.Create(localizer).Do(x=>x.Selected = true),
                        PhysTypes.cos.Create(localizer).Do(x=>x.Selected = true),
                        PhysTypes.tg.Create(localizer).Do(x=>x.Selected = true),
                        PhysTypes.f.Create(localizer).Do(x=>x.Selected = true),
                        PhysTypes.S.Create(localizer).Do(x=>x.Selected = true),
                        PhysTypes.P.Create(localizer).Do(x=>x.Selected = true),
                        PhysTypes.Q.Create(localizer).Do(x=>x.Selected = true),
                        PhysTypes.I_U.Create(localizer).Do(x=>x.Selected = true),
                    ],
                    tags: []));
            }

            /// <summary>
            /// A property, so every read returns a new delegate and every call builds and
            /// configures a new page. It holds twelve quantities: it adds I0, IDiff, IDiffRel and
            /// I_U_PhaseA, omits I_U, and marks each one Selected through Do.
            /// </summary>
            public static System.Func<ICEStringLocalizer, MeasurementPageData> Parameters =>
                (ICEStringLocalizer localizer) =>
                Common.Configure(localizer,
                    new MeasurementPageData(
                    dataTypeSymbol: "DT_PARAMETERS",
                    dateTimePeriodKind: MeasurementDateTimePeriodKind.Static,
                    dateTimePeriodValue: null,
                    fraction: 4,
                    chartType: MeasurementChartType.Table,
                    physTypes:
                    [
                        PhysTypes.I.Create(localizer).Do(x=>x.Selected = true),
                        PhysTypes.I0.Create(localizer).Do(x=>x.Selected = true),
                        PhysTypes.U.Create(localizer).Do(x=>x.Selected = true),
                        PhysTypes.cos.Create(localizer).Do(x=>x.Selected = true),
                        PhysTypes.f.Create(localizer).Do(x=>x.Selected = true),
                        PhysTypes.S.Create(localizer).Do(x=>x.Selected = true),
                        PhysTypes.P.Create(localizer).Do(x=>x.Selected = true),
                        PhysTypes.Q.Create(localizer).Do(x=>x.Selected = true),
                        PhysTypes.IDiff.Create(localizer).Do(x=>x.Selected = true),
                        PhysTypes.I_U_PhaseA.Create(localizer).Do(x=>x.Selected = true),
                        PhysTypes.IDiffRel.Create(localizer).Do(x=>x.Selected = true),
                        PhysTypes.tg.Create(localizer).Do(x=>x.Selected = true),

                    ],
                    tags: []));

        }
        
        /// <summary>
        /// Per-phase parameter pages for this series, drawn as a Diagram with no tags.
        /// </summary>
        public static class CE3xxNetworkParameters
        {

            public static MeasurementPageData CreateSMPM1(ICEStringLocalizer localizer)
            {
                return CreateSMPM(localizer);
            }

            /// <summary>
            /// Thirty quantities: totals and phases A to C for cos, S, P, Q and tg, phases A to C
            /// for I, U and I_U, and f. Every Create call passes true.
            /// </summary>
            private static MeasurementPageData CreateSMPM(ICEStringLocalizer localizer)
            {
                return Common.Configure(localizer,
                    new MeasurementPageData(
                    dataTypeSymbol: "DT_PARAMETERS",
                    dateTimePeriodKind: MeasurementDateTimePeriodKind.Static,
                    dateTimePeriodValue: null,
                    fraction: 4,
                    chartType: MeasurementChartType.Diagram,
                    physTypes:
                    [
                        PhysTypes.I_PhaseA.Create(localizer, true),
                        PhysTypes.I_PhaseB.Create(localizer, true),
                        PhysTypes.I_PhaseC.Create(localizer, true),

                        PhysTypes.U_PhaseA.Create(localizer, true),
                        PhysTypes.U_PhaseB.Create(localizer, true),
                        PhysTypes.U_PhaseC.Create(localizer, true),

                        PhysTypes.cos.Create(localizer, true),
                        PhysTypes.cos_PhaseA.Create(localizer, true),
                        PhysTypes.cos_PhaseB.Create(localizer, true),
                        PhysTypes.cos_PhaseC.Create(localizer, true),

                        PhysTypes.f.Create(localizer, true),

                        PhysTypes.S.Create(localizer, true),
                        PhysTypes.S_PhaseA.Create(localizer, true),
                        PhysTypes.S_PhaseB.Create(localizer, true),
                        PhysTypes.S_PhaseC.Create(localizer, true),

                        PhysTypes.P.Create(localizer, true),
                        PhysTypes.P_PhaseA.Create(localizer, true),
                        PhysTypes.P_PhaseB.Create(localizer, true),
                        PhysTypes.P_PhaseC.Create(localizer, true),

                        PhysTypes.Q.Create(localizer, true),
                        PhysTypes.Q_PhaseA.Create(localizer, true),
                        PhysTypes.Q_PhaseB.Create(localizer, true),
                        PhysTypes.Q_PhaseC.Create(localizer, true),

                        PhysTypes.I_U_PhaseA.Create(localizer, true),
                        PhysTypes.I_U_PhaseB.Create(localizer, true),
                        PhysTypes.I_U_PhaseC.Create(localizer, true),

                        PhysTypes.tg.Create(localizer, true),
                        PhysTypes.tg_PhaseA.Create(localizer, true),
                        PhysTypes.tg_PhaseB.Create(localizer, true),
                        PhysTypes.tg_PhaseC.Create(localizer, true),
                    ],
                    tags: []));
            }
            /// <summary>
            /// Thirty-nine quantities: the CreateSMPM set plus I0, IDiff, IDiffRel, Uab1, Ubc1,
            /// Uca1, Ua_Ub, Ub_Uc and Uc_Ua. Every Create call passes true.
            /// </summary>
            public static System.Func<ICEStringLocalizer, MeasurementPageData> Parameters =>
                (ICEStringLocalizer localizer) =>
                Common.Configure(localizer,
                    new MeasurementPageData(
                    dataTypeSymbol: "DT_PARAMETERS",
                    dateTimePeriodKind: MeasurementDateTimePeriodKind.Static,
                    dateTimePeriodValue: null,
                    fraction: 4,
                    chartType: MeasurementChartType.Diagram,
                    physTypes:
                    [
                        PhysTypes.I_PhaseA.Create(localizer, true),
                        PhysTypes.I_PhaseB.Create(localizer, true),
                        PhysTypes.I_PhaseC.Create(localizer, true),
                        PhysTypes.I0.Create(localizer, true),

                        PhysTypes.U_PhaseA.Create(localizer, true),
                        PhysTypes.U_PhaseB.Create(localizer, true),
                        PhysTypes.U_PhaseC.Create(localizer, true),

                        PhysTypes.cos.Create(localizer, true),
                        PhysTypes.cos_PhaseA.Create(localizer, true),
                        PhysTypes.cos_PhaseB.Create(localizer, true),
                        PhysTypes.cos_PhaseC.Create(localizer, true),

                        PhysTypes.f.Create(localizer, true),

                        PhysTypes.S.Create(localizer, true),
                        PhysTypes.S_PhaseA.Create(localizer, true),
                        PhysTypes.S_PhaseB.Create(localizer, true),
                        PhysTypes.S_PhaseC.Create(localizer, true),

                        PhysTypes.P.Create(localizer, true),
                        PhysTypes.P_PhaseA.Create(localizer, true),
                        PhysTypes.P_PhaseB.Create(localizer, true),
                        PhysTypes.P_PhaseC.Create(localizer, true),

                        PhysTypes.Q.Create(localizer, true),
                        PhysTypes.Q_PhaseA.Create(localizer, true),
                        PhysTypes.Q_PhaseB.Create(localizer, true),
                        PhysTypes.Q_PhaseC.Create(localizer, true),

                        PhysTypes.IDiff.Create(localizer, true),
                        PhysTypes.IDiffRel.Create(localizer, true),

                        PhysTypes.Uab1.Create(localizer, true),
                        PhysTypes.Ubc1.Create(localizer, true),
                        PhysTypes.Uca1.Create(localizer, true),

                        PhysTypes.I_U_PhaseA.Create(localizer, true),
                        PhysTypes.I_U_PhaseB.Create(localizer, true),
                        PhysTypes.I_U_PhaseC.Create(localizer, true),

                        PhysTypes.Ua_Ub.Create(localizer, true),
                        PhysTypes.Ub_Uc.Create(localizer, true),
                        PhysTypes.Uc_Ua.Create(localizer, true),

                        PhysTypes.tg.Create(localizer, true),
                        PhysTypes.tg_PhaseA.Create(localizer, true),
                        PhysTypes.tg_PhaseB.Create(localizer, true),
                        PhysTypes.tg_PhaseC.Create(localizer, true),
                    ],
                    tags: []));

        }

        /// <summary>
        /// This series exposes only the Parameters delegate, with no CreateSMPM1 entry point.
        /// </summary>
        public static class CE4xxNetworkParameters
        {

            /// <summary>
            /// Thirty quantities. Compared with the CE3xx Parameters set, it keeps only totals for
            /// cos and tg, has no I0, IDiff or IDiffRel, and still includes Uab1, Ubc1, Uca1 and
            /// Ua_Ub, Ub_Uc, Uc_Ua.
            /// </summary>
            public static System.Func<ICEStringLocalizer, MeasurementPageData> Parameters =>
                (ICEStringLocalizer localizer) =>
                Common.Configure(localizer,
                    new MeasurementPageData(
                    dataTypeSymbol: "DT_PARAMETERS",
                    dateTimePeriodKind: MeasurementDateTimePeriodKind.Static,
                    dateTimePeriodValue: null,
                    fraction: 4,
                    chartType: MeasurementChartType.Diagram,
                    physTypes:
                    [
                        PhysTypes.I_PhaseA.Create(localizer, true),
                        PhysTypes.I_PhaseB.Create(localizer, true),
                        PhysTypes.I_PhaseC.Create(localizer, true),

                        PhysTypes.Uab1.Create(localizer, true),
                        PhysTypes.Ubc1.Create(localizer, true),
                        PhysTypes.Uca1.Create(localizer, true),

                        PhysTypes.cos.Create(localizer, true),

                        PhysTypes.f.Create(localizer, true),

                        PhysTypes.S.Create(localizer, true),
                        PhysTypes.S_PhaseA.Create(localizer, true),
                        PhysTypes.S_PhaseB.Create(localizer, true),
                        PhysTypes.S_PhaseC.Create(localizer, true),

                        PhysTypes.P.Create(localizer, true),
                        PhysTypes.P_PhaseA.Create(localizer, true),
                        PhysTypes.P_PhaseB.Create(localizer, true),
                        PhysTypes.P_PhaseC.Create(localizer, true),

                        PhysTypes.Q.Create(localizer, true),
                        PhysTypes.Q_PhaseA.Create(localizer, true),
                        PhysTypes.Q_PhaseB.Create(localizer, true),
                        PhysTypes.Q_PhaseC.Create(localizer, true),

                        PhysTypes.Ua_Ub.Create(localizer, true),
                        PhysTypes.Ub_Uc.Create(localizer, true),
                        PhysTypes.Uc_Ua.Create(localizer, true),

                        PhysTypes.tg.Create(localizer, true),

                        PhysTypes.I_U_PhaseA.Create(localizer, true),
                        PhysTypes.I_U_PhaseB.Create(localizer, true),
                        PhysTypes.I_U_PhaseC.Create(localizer, true),

                        PhysTypes.U_PhaseA.Create(localizer, true),
                        PhysTypes.U_PhaseB.Create(localizer, true),
                        PhysTypes.U_PhaseC.Create(localizer, true),


                    ],
                    tags: []));

        }

        /// <summary>
        /// Variants of the current, end-of-day and end-of-month pages whose tags come from
        /// Create3PhasesPseudoCategory, so the phase tags appear alongside the tariff tags.
        /// </summary>
        public static class ThreePhasesMetersFactories
        {

            public static MeasurementPageData CurrentSpodesV2(ICEStringLocalizer localizer, int tariffsCount)
            {
                return CreateCommon("DT_CURRENT", localizer, MeasurementDateTimePeriodKind.Static, null, MeasurementChartType.Table, CommonPhysTypeSPODES2(localizer), tariffsCount);
            }

            public static MeasurementPageData CurrentSpodesV4(ICEStringLocalizer localizer, int tariffsCount)
            {
                return CreateCommon("DT_CURRENT", localizer, MeasurementDateTimePeriodKind.Static, null, MeasurementChartType.Table, CommonPhysTypeSPODES4(localizer), tariffsCount);
            }

            /// <summary>
            /// From and To come from DateTime.Now without .Date, so the seven-day window keeps the
            /// time of day. A call at 09:15 on the 10th gives From on the 3rd at 09:15 and To on
            /// the 10th at 09:15.
            /// </summary>
            public static MeasurementPageData EndOfDaySPODESv2(ICEStringLocalizer localizer, int tariffsCount)
            {
                return CreateCommon("DT_INTEGRAL", localizer, MeasurementDateTimePeriodKind.Days, 1, MeasurementChartType.All, CommonPhysTypeSPODES4(localizer), tariffsCount)
                    .Do(x =>
                    {
                        x.From = DateTime.Now.AddDays(-7);
                        x.To = DateTime.Now;
                    });
            }

            /// <summary>
            /// Same window rule as EndOfDaySPODESv2: seven days back from the current moment, time
            /// of day kept.
            /// </summary>
            public static MeasurementPageData EndOfDaySPODESv4(ICEStringLocalizer localizer, int tariffsCount)
            {
                return CreateCommon("DT_INTEGRAL", localizer, MeasurementDateTimePeriodKind.Days, 1, MeasurementChartType.All, CommonPhysTypeSPODES4(localizer), tariffsCount)
                    .Do(x =>
                    {
                        x.From = DateTime.Now.AddDays(-7);
                        x.To = DateTime.Now;
                    });
            }

            /// <summary>
            /// Six months back from the current moment, keeping the time of day. AddMonths clamps
            /// the day when the target month is shorter.
            /// </summary>
            public static MeasurementPageData EndOfMonthSPODESv2(ICEStringLocalizer localizer, int tariffsCount)
            {
                return CreateCommon("DT_INTEGRAL", localizer, MeasurementDateTimePeriodKind.Months, 1, MeasurementChartType.All, CommonPhysTypeSPODES4(localizer), tariffsCount)
                    .Do(x =>
                    {
                        x.From = DateTime.Now.AddMonths(-6);
                        x.To = DateTime.Now;
                    });
            }

            /// <summary>
            /// Same window rule as EndOfMonthSPODESv2.
            /// </summary>
            public static MeasurementPageData EndOfMonthSPODESv4(ICEStringLocalizer localizer, int tariffsCount)
            {
                return CreateCommon("DT_INTEGRAL", localizer, MeasurementDateTimePeriodKind.Months, 1, MeasurementChartType.All, CommonPhysTypeSPODES4(localizer), tariffsCount)
                    .Do(x =>
                    {
                        x.From = DateTime.Now.AddMonths(-6);
                        x.To = DateTime.Now;
                    });
            }

            /// <summary>
            /// Shared builder with fraction fixed at 4, tags from Create3PhasesPseudoCategory and
            /// Kilo set after CreateMeasPageData returns. Callers assign From and To afterwards
            /// through Do, so those dates are set after Common.Configure has run. In the end-of-day
            /// and end-of-month factories, their config callback sets the dates before Configure
            /// instead.
            /// </summary>
            private static MeasurementPageData CreateCommon(string dataTypeSymbol, ICEStringLocalizer localizer, MeasurementDateTimePeriodKind periodKind, int? periodValue, MeasurementChartType chartType, MeasurementPhysType[] pt, int tariffsCount)
            {
                return CreateMeasPageData(
                    localizer,
                    dataTypeSymbol: dataTypeSymbol,
                    timePeriodKind: periodKind,
                    dateTimePeriodValue: periodValue,
                    fraction: 4,
                    chartType: chartType,
                    physTypes: pt,
                    tags: Create3PhasesPseudoCategory(localizer, tariffsCount)
                    ).Do(x => x.MetricPrefix = MetricPrefix.Kilo);
            }
        }

        /// <summary>
        /// Delegate shape for a function that takes a localizer and returns one
        /// MeasurementPhysType.
        /// </summary>
        private delegate MeasurementPhysType MeasurementPhysTypeFactory(ICEStringLocalizer localizer);
    }
}
