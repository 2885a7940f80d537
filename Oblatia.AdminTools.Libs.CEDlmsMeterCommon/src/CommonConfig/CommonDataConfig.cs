/*
 * Builds the measurement page descriptions for the meter admin screens. Each factory picks a data
 * type symbol, period kind, period value, fraction, chart type, a physical-type list and tag
 * categories, constructs a MeasPageData and passes it to ConfigureCommonDataLayout. That method
 * rebuilds the page's SecondaryLayout as a row of captioned list boxes: one for physical types and
 * one per tag category. Their ValueUpdated handlers write the user's choice back into the Selected
 * flags of the objects the editor reports. Every call builds new objects and captions, so pages
 * share no state.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Hes.Exchanger.Core;
using System;
using System.Linq;
using CommonCfg = Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonConfig.CommonDataConfig;
using MeasPageData = Oblatia.AdminTools.DataModel.MeasurementPageData;
using TagCategory = Oblatia.AdminTools.DataModel.MeasurementTagCategory;
using DataTag = Oblatia.AdminTools.DataModel.MeasurementDataTag;
using ParValue = Oblatia.AdminTools.DataModel.ParameterValue;
using PhysType = Oblatia.AdminTools.DataModel.MeasurementPhysType;
using DateTimePeriodKind = Oblatia.AdminTools.DataModel.MeasurementDateTimePeriodKind;
using ChartType = Oblatia.AdminTools.DataModel.MeasurementChartType;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonConfig
{
    /// <summary>
    /// All members are static and build new objects on each call; the nested classes group the
    /// factories by page kind and device family, and CommonCfg is an alias for this class.
    /// </summary>
    public static class CommonDataConfig
    {
        /// <summary>
        /// Wraps the tariff category in a one-element array, the shape CreateMeasPageData takes, so
        /// a page built with it gets exactly one tariff selector after the physical-type selector.
        /// </summary>
        public static TagCategory[] CreateTariffsTagCategories(ICEStringLocalizer localizer, int count) =>
            new[] { CreateTariffs(localizer, count) };

        /// <summary>
        /// Builds the tariff category. Tag T0 comes first and is selected by default, followed by
        /// T1 through T{count}, which start unselected. Each tag is captioned through the localizer
        /// using its own id. With count 3 the tags are T0, T1, T2 and T3; with count 0 only T0
        /// remains. A negative count makes Enumerable.Range throw ArgumentOutOfRangeException.
        /// </summary>
        public static TagCategory CreateTariffs(ICEStringLocalizer localizer, int count)
        {
            // The category caption comes from the project resources rather than the localizer,
            // unlike the tag captions below it.
            return new TagCategory("TAG_CAT_TARIFF")
            {
                Caption = Resources.Tariff,
                Tags = [new DataTag("T0") { Caption = localizer["T0"], Selected = true },
                    ..Enumerable.Range(1, count).Select(x => new DataTag($"T{x}") { Caption = localizer[$"T{x}"] })]
            };
        }

        /// <summary>
        /// Each access returns a lambda that builds a new four-element array on every call, so two
        /// pages never hold the same PhysType instances; the first two entries start selected, the
        /// other two do not.
        /// </summary>
        public static Func<ICEStringLocalizer, PhysType[]> CommonPhysType => (localizer) =>
        [
            new PhysType("PHT_WAI")  { Caption = localizer["PHT_WAI"], Selected = true },
            new PhysType("PHT_WAE")  { Caption = localizer["PHT_WAE"], Selected = true },
            new PhysType("PHT_WRI")  { Caption = localizer["PHT_WRI"] },
            new PhysType("PHT_WRE")  { Caption = localizer["PHT_WRE"] }
        ];

        /// <summary>
        /// Returns the same four types with the same selection defaults as CommonPhysType; the
        /// CreateSPODES2 method of each tariff factory class reads this one.
        /// </summary>
        public static Func<ICEStringLocalizer, PhysType[]> CommonPhysTypeSPODES2 => (localizer) =>
        [
            new PhysType("PHT_WAI")  { Caption = localizer["PHT_WAI"], Selected = true },
            new PhysType("PHT_WAE")  { Caption = localizer["PHT_WAE"], Selected = true },
            new PhysType("PHT_WRI")  { Caption = localizer["PHT_WRI"] },
            new PhysType("PHT_WRE")  { Caption = localizer["PHT_WRE"] }
        ];

        /// <summary>
        /// Same four types and defaults as CommonPhysType; read by the CreateSPODES4 method of each
        /// tariff factory class.
        /// </summary>
        public static Func<ICEStringLocalizer, PhysType[]> CommonPhysTypeSPODES4 => (localizer) =>
        [
            new PhysType("PHT_WAI")  { Caption = localizer["PHT_WAI"], Selected = true },
            new PhysType("PHT_WAE")  { Caption = localizer["PHT_WAE"], Selected = true },
            new PhysType("PHT_WRI")  { Caption = localizer["PHT_WRI"] },
            new PhysType("PHT_WRE")  { Caption = localizer["PHT_WRE"] }
        ];

        /// <summary>
        /// Same four types and defaults as CommonPhysType; read by the CreateSMPM1 method of each
        /// tariff factory class.
        /// </summary>
        public static Func<ICEStringLocalizer, PhysType[]> CommonPhysTypeSMPM1 => (localizer) =>
        [
            new PhysType("PHT_WAI")  { Caption = localizer["PHT_WAI"], Selected = true },
            new PhysType("PHT_WAE")  { Caption = localizer["PHT_WAE"], Selected = true },
            new PhysType("PHT_WRI")  { Caption = localizer["PHT_WRI"] },
            new PhysType("PHT_WRE")  { Caption = localizer["PHT_WRE"] }
        ];


        /// <summary>
        /// Constructs a page from the given settings, lets the optional config callback adjust it,
        /// then builds its secondary layout and returns the same instance. The callback runs before
        /// ConfigureCommonDataLayout. As a result, anything it changes on the page is already in
        /// place when the selectors are built from data.PhysTypes and data.TagCategories.
        /// </summary>
        public static MeasPageData CreateMeasPageData(
            ICEStringLocalizer localizer,
            string dataTypeSymbol,
            DateTimePeriodKind timePeriodKind,
            int? dateTimePeriodValue,
            byte fraction,
            ChartType chartType,
            PhysType[] physTypes,
            TagCategory[] tags,
            Action<MeasPageData> config = null
            )
        {
            // Argument order follows the MeasPageData constructor; dateTimePeriodValue may be
            // null, as the current-value factories pass it.
            MeasPageData data = new(dataTypeSymbol, timePeriodKind, dateTimePeriodValue, fraction, chartType, physTypes, tags);
            // Null-conditional call: without a callback the page keeps exactly the state the
            // constructor gave it.
            config?.Invoke(data);
            return ConfigureCommonDataLayout(localizer, data);
        }



        /// <summary>
        /// Rebuilds data.SecondaryLayout in place and returns the same object. The children are
        /// cleared first, so calling it twice on one page replaces the controls instead of doubling
        /// them. The result is one row: the physical-type selector first, then one selector per tag
        /// category in TagCategories order, each a caption plus list box from CreateViewData. An
        /// empty TagCategories array, as the profile and network-parameter pages pass, leaves only
        /// the physical-type selector.
        /// </summary>
        public static MeasPageData ConfigureCommonDataLayout(ICEStringLocalizer localizer, MeasPageData data)
        {
            {
                data.SecondaryLayout.Children.Clear();
                data.SecondaryLayout.Orientation = PanelOrientation.Row;
                // The null-forgiving operator only silences a nullable warning; SecondaryLayout
                // was already dereferenced on the two lines above, so a null would have thrown
                // before here.
                data.SecondaryLayout!.SetProperty<HorizontalAlignment, HorizontalAlignmentType>
                    (HorizontalAlignmentType.DefinedByOutDimensions);

                // Selector for physical types: the list box items are the PhysType objects of
                // data.PhysTypes, handed over as a new array from ToArray, while Tag holds the
                // page's own collection.
                var physTypePV =
                        new ParValue
                        {
                            Caption = localizer["PhysType"],
                            Editor = Editor.CreateCommonListBoxObjectValue(data.PhysTypes.ToArray()),
                            Tag = data.PhysTypes,
                            ValueUpdated = (_, val) =>
                            {
                                // The handler replaces the selection wholesale: every type in
                                // data.PhysTypes is cleared, then only the objects the editor
                                // reports are set again. With four types and only the second one
                                // ticked, the first loop clears all four and the second sets just
                                // that one. If the new value is not an object[], for example null,
                                // all types end up unselected.
                                foreach (var physType in data.PhysTypes)
                                {
                                    physType.Selected = false;
                                }
                                // OfType skips entries that are not PhysType, and Selected is set
                                // on the reported objects themselves, so it reaches data.PhysTypes
                                // only for items that are those same instances.
                                if (val.Value is object[] collection)
                                {
                                    foreach (var physType in collection.OfType<PhysType>())
                                    {
                                        physType.Selected = true;
                                    }
                                }
                            }
                        };


                // Added before any tag category, which keeps the physical-type selector as the
                // first child of the row.
                data.SecondaryLayout.Children.Add(CreateViewData(physTypePV));

                // One selector per category. Since C# 5, foreach gives a fresh cat variable on
                // each iteration, so each handler captures its own category. A change in one list
                // therefore touches only that category's tags.
                foreach (var cat in data.TagCategories)
                {

                    // Caption comes from the category, so the tariff selector shows the
                    // Resources.Tariff text; Tag points at the category object, not at its tag
                    // list.
                    var tagsPV =
                        new ParValue
                        {
                            Caption = cat.Caption,
                            Editor = Editor.CreateCommonListBoxObjectValue(cat.Tags.ToArray()),
                            Tag = cat,
                            ValueUpdated = (_, val) =>
                            {
                                // Same clear-then-set rule as for physical types, limited to
                                // cat.Tags; for tariffs, T0 loses its default selection as soon as
                                // the user picks a set that leaves it out.
                                foreach (var tag in cat.Tags)
                                {
                                    tag.Selected = false;
                                }
                                if (val.Value is object[] collection)
                                {
                                    foreach (var tag in collection.OfType<DataTag>())
                                    {
                                        tag.Selected = true;
                                    }
                                }
                            }
                        };

                    data.SecondaryLayout.Children.Add(CreateViewData(tagsPV));

                }
                // Runs after every selector has been added, so all children, the physical-type one
                // included, get Space(5, 0) as margin, the same value CreateViewData already set
                // on each panel.
                foreach (var item in data.SecondaryLayout.Children)
                {
                    item.SetProperty<Margin, Space>(new Space(5, 0));
                }
            }
            return data;
        }

        /// <summary>
        /// Wraps a parameter editor in a row panel: a label ParValue whose Value is pv.Caption at
        /// build time, then pv itself. The editor gets a fixed width of 140 and both parts are
        /// centred vertically. The label gets a Space(0, 0, 5, 0) margin and a fixed foreground
        /// colour.
        /// </summary>
        internal static ILayout CreateViewData(ParValue pv)
        {
            ParValue capPV = new ParValue()
            {
                Value = pv.Caption,
                Editor = Editor.CreateLabel()
            };
            // Label is added before the editor, so within the row the caption precedes the list
            // box.
            AtStackPanel panel = new AtStackPanel() { Orientation = PanelOrientation.Row };
            panel.Children.Add(capPV);
            panel.Children.Add(pv);

            pv.SetProperty<Width, double>(140d);
            pv.SetProperty<VerticalAlignment, VerticalAlignmentType>(VerticalAlignmentType.Center);
            capPV.SetProperty<VerticalAlignment, VerticalAlignmentType>(VerticalAlignmentType.Center);
            capPV.SetProperty<Margin, Space>(new Space(0, 0, 5, 0));
            capPV.SetProperty<ForegroundColor, Color>(new Color("#BABABA"));
            panel.SetProperty<Margin, Space>(new Space(5, 0));
            return panel;
        }

        /// <summary>
        /// Current-values pages: DT_CURRENT, period kind CurrentDate with no period value, fraction
        /// 4 and ChartType.Histogram, plus one tariff category. No config callback is passed, so
        /// From/To stay as the constructor leaves them. The four public methods differ only in the
        /// physical-type list they pass.
        /// </summary>
        public static class CurrentCommonFactory
        {
            /// <summary>
            /// tariffsCount goes straight to CreateTariffs, so a value of 4 gives the tags T0 to
            /// T4.
            /// </summary>
            public static MeasPageData CreateCommon(ICEStringLocalizer localizer, int tariffsCount) => CreateCommon(localizer, CommonCfg.CommonPhysType(localizer), tariffsCount);
            public static MeasPageData CreateSPODES4(ICEStringLocalizer localizer, int tariffsCount) => CreateCommon(localizer, CommonCfg.CommonPhysTypeSPODES4(localizer), tariffsCount);
            public static MeasPageData CreateSPODES2(ICEStringLocalizer localizer, int tariffsCount) => CreateCommon(localizer, CommonCfg.CommonPhysTypeSPODES2(localizer), tariffsCount);
            public static MeasPageData CreateSMPM1(ICEStringLocalizer localizer, int tariffsCount) => CreateCommon(localizer, CommonCfg.CommonPhysTypeSMPM1(localizer), tariffsCount);

            /// <summary>
            /// Private overload shared by the public methods; calls with a PhysType[] second
            /// argument bind here rather than to the two-parameter public CreateCommon.
            /// </summary>
            private static MeasPageData CreateCommon(ICEStringLocalizer localizer, PhysType[] pt, int tariffsCount) =>
                CommonCfg.CreateMeasPageData(
                        localizer,
                        "DT_CURRENT",
                        DateTimePeriodKind.CurrentDate,
                        null,
                        4,
                        ChartType.Histogram,
                        pt,
                        CommonCfg.CreateTariffsTagCategories(localizer, tariffsCount)
                        );
        }

        /// <summary>
        /// End-of-day pages: DT_INTEGRAL, period kind Last7Days with value 1, fraction 4 and
        /// ChartType.Chart, plus one tariff category; the public methods again differ only in their
        /// physical-type list.
        /// </summary>
        public static class EndOfDayCommonFactory
        {
            public static MeasPageData CreateCommon(ICEStringLocalizer localizer, int tariffsCount) => CreateCommon(localizer, CommonCfg.CommonPhysType(localizer), tariffsCount);
            public static MeasPageData CreateSPODES4(ICEStringLocalizer localizer, int tariffsCount) => CreateCommon(localizer, CommonCfg.CommonPhysTypeSPODES4(localizer), tariffsCount);
            public static MeasPageData CreateSPODES2(ICEStringLocalizer localizer, int tariffsCount) => CreateCommon(localizer, CommonCfg.CommonPhysTypeSPODES2(localizer), tariffsCount);
            public static MeasPageData CreateSMPM1(ICEStringLocalizer localizer, int tariffsCount) => CreateCommon(localizer, CommonCfg.CommonPhysTypeSMPM1(localizer), tariffsCount);

            private static MeasPageData CreateCommon(ICEStringLocalizer localizer, PhysType[] pt, int tariffsCount)
            {
                return CommonCfg.CreateMeasPageData(
                    localizer,
                    "DT_INTEGRAL",
                    DateTimePeriodKind.Last7Days,
                    1,
                    4,
                    ChartType.Chart,
                    pt,
                    CommonCfg.CreateTariffsTagCategories(localizer, tariffsCount),
                   o =>
                   {
                       // Both bounds are midnight of the local date, so the window covers whole
                       // days. Called at 14:30 on day D, From is 00:00 on D-7 and To is 00:00 on
                       // D.
                       o.From = DateTime.Now.Date.AddDays(-7);
                       o.To = DateTime.Now.Date;
                   }
                    );
            }
        }

        /// <summary>
        /// End-of-month pages: same settings as the end-of-day ones except period kind Last6Month
        /// and a six-month window.
        /// </summary>
        public static class EndOfMonthCommonFactory
        {
            public static MeasPageData CreateCommon(ICEStringLocalizer localizer, int tariffsCount) => CreateCommon(localizer, CommonCfg.CommonPhysType(localizer), tariffsCount);
            public static MeasPageData CreateSPODES4(ICEStringLocalizer localizer, int tariffsCount) => CreateCommon(localizer, CommonCfg.CommonPhysTypeSPODES4(localizer), tariffsCount);
            public static MeasPageData CreateSPODES2(ICEStringLocalizer localizer, int tariffsCount) => CreateCommon(localizer, CommonCfg.CommonPhysTypeSPODES2(localizer), tariffsCount);
            public static MeasPageData CreateSMPM1(ICEStringLocalizer localizer, int tariffsCount) => CreateCommon(localizer, CommonCfg.CommonPhysTypeSMPM1(localizer), tariffsCount);

            private static MeasPageData CreateCommon(ICEStringLocalizer localizer, PhysType[] pt, int tariffsCount)
            {
                return CommonCfg.CreateMeasPageData(
                    localizer,
                    "DT_INTEGRAL",
                    DateTimePeriodKind.Last6Month,
                    1,
                    4,
                    ChartType.Chart,
                    pt,
                    CommonCfg.CreateTariffsTagCategories(localizer, tariffsCount),
                   o =>
                   {
                       // AddMonths keeps the day of month and clamps it to the target month's
                       // length. Called on the 31st, when the month six back has 30 days, From
                       // becomes the 30th of that month at 00:00. To is today's midnight.
                       o.From = DateTime.Now.Date.AddMonths(-6);
                       o.To = DateTime.Now.Date;
                   }
                    );
            }


        }

        /// <summary>
        /// Interval pages: DT_INTERVAL, period kind DateInterval with value 60, fraction 4,
        /// ChartType.Chart and no tag categories. They are built with the constructor directly
        /// instead of CreateMeasPageData, then laid out by ConfigureCommonDataLayout.
        /// </summary>
        public static class ProfileCommonFactory
        {
            /// <summary>
            /// Forwards to CreateSMPM, the single-type variant.
            /// </summary>
            public static MeasPageData CreateSMPM1(ICEStringLocalizer localizer) => CreateSMPM(localizer);
            /// <summary>
            /// Six physical types, the first two selected. The window starts at yesterday's
            /// midnight but ends at the current time, not at a midnight. Called at 09:00, it spans
            /// 33 hours.
            /// </summary>
            public static MeasPageData Create(ICEStringLocalizer localizer)
            {
                // c is only another reference to localizer; it is what the layout call receives.
                var c = localizer;
                var data = new MeasPageData(
                            "DT_INTERVAL",
                            DateTimePeriodKind.DateInterval,
                            60,
                            4,
                            ChartType.Chart,
                            new PhysType[]
                            {
                            new PhysType("PHT_WAI")  { Caption = localizer["PHT_WAI"], Selected = true },
                            new PhysType("PHT_WAE")  { Caption = localizer["PHT_WAE"], Selected = true },
                            new PhysType("PHT_WRI")  { Caption = localizer["PHT_WRI"] },
                            new PhysType("PHT_WRE")  { Caption = localizer["PHT_WRE"] },
                            new PhysType("PHT_WI")  { Caption = localizer["PHT_WI"] },
                            new PhysType("PHT_WE")  { Caption = localizer["PHT_WE"] }
                            },

                            Array.Empty<TagCategory>()
                            );
                // From and To are set before the layout is built, the same order
                // CreateMeasPageData uses for its config callback.
                data.From = DateTime.Now.Date.AddDays(-1);
                data.To = DateTime.Now;
                return ConfigureCommonDataLayout(c, data);

            }



            /// <summary>
            /// Single physical type PHT_WAI, selected, whose caption is the literal "A+" instead of
            /// a localized string; the window follows the same rule as in Create.
            /// </summary>
            public static MeasPageData CreateSMPM(ICEStringLocalizer localizer)
            {
                var c = localizer;
                var data = new MeasPageData(
                            "DT_INTERVAL",
                            DateTimePeriodKind.DateInterval,
                            60,
                            4,
                            ChartType.Chart,
                            new PhysType[]
                            {
                            new PhysType("PHT_WAI")  { Selected = true, Caption = "A+" },
                            },

                            Array.Empty<TagCategory>()
                            );
                data.From = DateTime.Now.Date.AddDays(-1);
                data.To = DateTime.Now;
                return ConfigureCommonDataLayout(c, data);

            }
        }

        /// <summary>
        /// Parameter pages: DT_PARAMETERS, CurrentDate with no period value, fraction 4,
        /// ChartType.List, no tag categories and every type selected. CreateSMPM1 is the public
        /// route to the private builder. Parameters is a property that returns a new builder
        /// delegate on each access, so callers invoke it as Parameters(localizer).
        /// </summary>
        public static class CE2xxNetworkParameters 
        {
            public static MeasPageData CreateSMPM1(ICEStringLocalizer localizer) => CreateSMPM(localizer);
            private static MeasPageData CreateSMPM(ICEStringLocalizer localizer)
            {
                // Nine types, all selected; only PHT_I_U carries an AdditionalIdentifier, PHASE_A.
                var data = new MeasPageData(
                    "DT_PARAMETERS",
                    DateTimePeriodKind.CurrentDate,
                    null,
                    4,
                    ChartType.List,
                    new PhysType[]
                    {
                           new PhysType("PHT_U")  { Selected = true, Caption = localizer["PHT_U"], },
                           new PhysType("PHT_I")  { Selected = true, Caption = localizer["PHT_I"] },
                           new PhysType("PHT_cos")  { Selected = true, Caption = localizer["PHT_cos"] },
                           new PhysType("PHT_sin")  { Selected = true, Caption = localizer["PHT_sin"] },
                           new PhysType("PHT_f")  { Selected = true, Caption = localizer["PHT_f"] },
                           new PhysType("PHT_S")  { Selected = true, Caption = localizer["PHT_S"] },
                           new PhysType("PHT_P")  { Selected = true, Caption = localizer["PHT_P"] },
                           new PhysType("PHT_Q")  { Selected = true, Caption = localizer["PHT_Q"]},
                           new PhysType("PHT_I_U")  { Selected = true, Caption = localizer["PHT_I_U"], AdditionalIdentifier = "PHASE_A" },
                    },
                    Array.Empty<TagCategory>()
                    );
                // With no tag categories the resulting row holds just the physical-type selector.
                return CommonCfg.ConfigureCommonDataLayout(localizer, data);
            }

            /// <summary>
            /// Adds PHT_I0, PHT_IDiff and PHT_IDiffRel to the CreateSMPM list and orders the types
            /// differently; this array order is the order handed to the list box editor.
            /// </summary>
            public static Func< ICEStringLocalizer, MeasPageData> Parameters => (localizer) =>
            {
                var data = new MeasPageData(
                    "DT_PARAMETERS",
                    DateTimePeriodKind.CurrentDate,
                    null,
                    4,
                    ChartType.List,
                    new PhysType[]
                    {
                        new PhysType("PHT_I")  { Selected = true, Caption = localizer["PHT_I"] },
                        new PhysType("PHT_I0")  { Selected = true, Caption = localizer["PHT_I0"] },
                        new PhysType("PHT_U")  { Selected = true, Caption = localizer["PHT_U"], },
                        new PhysType("PHT_cos")  { Selected = true, Caption = localizer["PHT_cos"] },
                        new PhysType("PHT_f")  { Selected = true, Caption = localizer["PHT_f"] },
                        new PhysType("PHT_S")  { Selected = true, Caption = localizer["PHT_S"] },
                        new PhysType("PHT_P")  { Selected = true, Caption = localizer["PHT_P"] },
                        new PhysType("PHT_Q")  { Selected = true, Caption = localizer["PHT_Q"]},
                        new PhysType("PHT_IDiff")  { Selected = true, Caption = localizer["PHT_IDiff"]},
                        new PhysType("PHT_I_U")  { Selected = true, Caption = localizer["PHT_I_U"], AdditionalIdentifier = "PHASE_A" },
                        new PhysType("PHT_IDiffRel")  { Selected = true, Caption = localizer["PHT_IDiffRel"]},
                        new PhysType("PHT_sin")  { Selected = true, Caption = localizer["PHT_sin"] },
                    },
                    Array.Empty<TagCategory>()
                    );

                return CommonCfg.ConfigureCommonDataLayout(localizer, data);
            };
        }




        /// <summary>
        /// Same settings as the CE2xx pages except ChartType.Table. Most quantities appear several
        /// times under one id, told apart by AdditionalIdentifier PHASE_A, PHASE_B or PHASE_C. Some
        /// of them also have an entry without an identifier.
        /// </summary>
        public static class CE3xxNetworkParameters
        {
            public static MeasPageData CreateSMPM1(ICEStringLocalizer localizer) => CreateSMPM(localizer);
            private static MeasPageData CreateSMPM(ICEStringLocalizer localizer)
            {
                // Captions are the localized quantity followed by the localized phase in
                // parentheses, so entries sharing an id differ in the selector only by caption.
                // The handler sets Selected on the instances it receives, so each PHT_I entry can
                // be selected on its own. Entries without a phase leave AdditionalIdentifier
                // unassigned.
                var data = new MeasPageData(
                    "DT_PARAMETERS",
                    DateTimePeriodKind.CurrentDate,
                    null,
                    4,
                    ChartType.Table,
                    new PhysType[]
                    {
                        new PhysType("PHT_I")  { Selected = true, Caption = $"{localizer["PHT_I"]}({localizer["PHASE_A"]})", AdditionalIdentifier = "PHASE_A" },
                        new PhysType("PHT_I")  { Selected = true, Caption = $"{localizer["PHT_I"]}({localizer["PHASE_B"]})", AdditionalIdentifier = "PHASE_B" },
                        new PhysType("PHT_I")  { Selected = true, Caption = $"{localizer["PHT_I"]}({localizer["PHASE_C"]})", AdditionalIdentifier = "PHASE_C" },

                        new PhysType("PHT_U")  { Selected = true, Caption = $"{localizer["PHT_U"]}({localizer["PHASE_A"]})", AdditionalIdentifier = "PHASE_A" },
                        new PhysType("PHT_U")  { Selected = true, Caption = $"{localizer["PHT_U"]}({localizer["PHASE_B"]})", AdditionalIdentifier = "PHASE_B" },
                        new PhysType("PHT_U")  { Selected = true, Caption = $"{localizer["PHT_U"]}({localizer["PHASE_C"]})", AdditionalIdentifier = "PHASE_C" },

                        new PhysType("PHT_cos")  { Selected = true, Caption = $"{localizer["PHT_cos"]}"},
                        new PhysType("PHT_cos")  { Selected = true, Caption = $"{localizer["PHT_cos"]}({localizer["PHASE_A"]})", AdditionalIdentifier = "PHASE_A" },
                        new PhysType("PHT_cos")  { Selected = true, Caption = $"{localizer["PHT_cos"]}({localizer["PHASE_B"]})", AdditionalIdentifier = "PHASE_B" },
                        new PhysType("PHT_cos")  { Selected = true, Caption = $"{localizer["PHT_cos"]}({localizer["PHASE_C"]})", AdditionalIdentifier = "PHASE_C" },

                        new PhysType("PHT_f")  { Selected = true, Caption = $"{localizer["PHT_f"]}"},
                        new PhysType("PHT_S")  { Selected = true, Caption = $"{localizer["PHT_S"]}"},
                        new PhysType("PHT_S")  { Selected = true, Caption = $"{localizer["PHT_S"]}({localizer["PHASE_A"]})", AdditionalIdentifier = "PHASE_A" },
                        new PhysType("PHT_S")  { Selected = true, Caption = $"{localizer["PHT_S"]}({localizer["PHASE_B"]})", AdditionalIdentifier = "PHASE_B" },
                        new PhysType("PHT_S")  { Selected = true, Caption = $"{localizer["PHT_S"]}({localizer["PHASE_C"]})", AdditionalIdentifier = "PHASE_C" },

                        new PhysType("PHT_P")  { Selected = true, Caption = $"{localizer["PHT_P"]}"},
                        new PhysType("PHT_P")  { Selected = true, Caption = $"{localizer["PHT_P"]}({localizer["PHASE_A"]})", AdditionalIdentifier = "PHASE_A" },
                        new PhysType("PHT_P")  { Selected = true, Caption = $"{localizer["PHT_P"]}({localizer["PHASE_B"]})", AdditionalIdentifier = "PHASE_B" },
                        new PhysType("PHT_P")  { Selected = true, Caption = $"{localizer["PHT_P"]}({localizer["PHASE_C"]})", AdditionalIdentifier = "PHASE_C" },

                        new PhysType("PHT_Q")  { Selected = true, Caption = $"{localizer["PHT_Q"]}"},
                        new PhysType("PHT_Q")  { Selected = true, Caption = $"{localizer["PHT_Q"]}({localizer["PHASE_A"]})", AdditionalIdentifier = "PHASE_A" },
                        new PhysType("PHT_Q")  { Selected = true, Caption = $"{localizer["PHT_Q"]}({localizer["PHASE_B"]})", AdditionalIdentifier = "PHASE_B" },
                        new PhysType("PHT_Q")  { Selected = true, Caption = $"{localizer["PHT_Q"]}({localizer["PHASE_C"]})", AdditionalIdentifier = "PHASE_C" },

                        new PhysType("PHT_I_U")  { Selected = true, Caption = $"{localizer["PHT_I_U"]}({localizer["PHASE_A"]})", AdditionalIdentifier = "PHASE_A" },
                        new PhysType("PHT_I_U")  { Selected = true, Caption = $"{localizer["PHT_I_U"]}({localizer["PHASE_B"]})", AdditionalIdentifier = "PHASE_B" },
                        new PhysType("PHT_I_U")  { Selected = true, Caption = $"{localizer["PHT_I_U"]}({localizer["PHASE_C"]})", AdditionalIdentifier = "PHASE_C" },

                        new PhysType("PHT_sin")  { Selected = true, Caption = $"{localizer["PHT_sin"]}"},
                        new PhysType("PHT_sin")  { Selected = true, Caption = $"{localizer["PHT_sin"]}({localizer["PHASE_A"]})", AdditionalIdentifier = "PHASE_A" },
                        new PhysType("PHT_sin")  { Selected = true, Caption = $"{localizer["PHT_sin"]}({localizer["PHASE_B"]})", AdditionalIdentifier = "PHASE_B" },
                        new PhysType("PHT_sin")  { Selected = true, Caption = $"{localizer["PHT_sin"]}({localizer["PHASE_C"]})", AdditionalIdentifier = "PHASE_C" },
                    },
                    Array.Empty<TagCategory>()
                    );
                // Same layout step as the other parameter pages: one physical-type selector
                // listing every entry above.
                return ConfigureCommonDataLayout(localizer, data);
            }
            /// <summary>
            /// Extends the CreateSMPM list with PHT_I0, PHT_IDiff, PHT_IDiffRel and the PHT_Uab1,
            /// PHT_Ubc1, PHT_Uca1 and PHT_Ua_Ub, PHT_Ub_Uc, PHT_Uc_Ua groups, all of these without
            /// a phase identifier.
            /// </summary>
            public static Func<ICEStringLocalizer, MeasPageData> Parameters => (localizer) =>
            {
                var data = new MeasPageData(
                    "DT_PARAMETERS",
                    DateTimePeriodKind.CurrentDate,
                    null,
                    4,
                    ChartType.Table,
                    new PhysType[]
                    {
                        new PhysType("PHT_I")  { Selected = true, Caption = $"{localizer["PHT_I"]}({localizer["PHASE_A"]})", AdditionalIdentifier = "PHASE_A" },
                        new PhysType("PHT_I")  { Selected = true, Caption = $"{localizer["PHT_I"]}({localizer["PHASE_B"]})", AdditionalIdentifier = "PHASE_B" },
                        new PhysType("PHT_I")  { Selected = true, Caption = $"{localizer["PHT_I"]}({localizer["PHASE_C"]})", AdditionalIdentifier = "PHASE_C" },
                        
                        new PhysType("PHT_I0")  { Selected = true, Caption = $"{localizer["PHT_I0"]}"},

                        new PhysType("PHT_U")  { Selected = true, Caption = $"{localizer["PHT_U"]}({localizer["PHASE_A"]})", AdditionalIdentifier = "PHASE_A" },
                        new PhysType("PHT_U")  { Selected = true, Caption = $"{localizer["PHT_U"]}({localizer["PHASE_B"]})", AdditionalIdentifier = "PHASE_B" },
                        new PhysType("PHT_U")  { Selected = true, Caption = $"{localizer["PHT_U"]}({localizer["PHASE_C"]})", AdditionalIdentifier = "PHASE_C" },

                        new PhysType("PHT_cos")  { Selected = true, Caption = $"{localizer["PHT_cos"]}"},
                        new PhysType("PHT_cos")  { Selected = true, Caption = $"{localizer["PHT_cos"]}({localizer["PHASE_A"]})", AdditionalIdentifier = "PHASE_A" },
                        new PhysType("PHT_cos")  { Selected = true, Caption = $"{localizer["PHT_cos"]}({localizer["PHASE_B"]})", AdditionalIdentifier = "PHASE_B" },
                        new PhysType("PHT_cos")  { Selected = true, Caption = $"{localizer["PHT_cos"]}({localizer["PHASE_C"]})", AdditionalIdentifier = "PHASE_C" },
                        new PhysType("PHT_f")  { Selected = true, Caption = $"{localizer["PHT_f"]}"},
                        new PhysType("PHT_S")  { Selected = true, Caption = $"{localizer["PHT_S"]}"},
                        new PhysType("PHT_S")  { Selected = true, Caption = $"{localizer["PHT_S"]}({localizer["PHASE_A"]})", AdditionalIdentifier = "PHASE_A" },
                        new PhysType("PHT_S")  { Selected = true, Caption = $"{localizer["PHT_S"]}({localizer["PHASE_B"]})", AdditionalIdentifier = "PHASE_B" },
                        new PhysType("PHT_S")  { Selected = true, Caption = $"{localizer["PHT_S"]}({localizer["PHASE_C"]})", AdditionalIdentifier = "PHASE_C" },

                        new PhysType("PHT_P")  { Selected = true, Caption = $"{localizer["PHT_P"]}"},
                        new PhysType("PHT_P")  { Selected = true, Caption = $"{localizer["PHT_P"]}({localizer["PHASE_A"]})", AdditionalIdentifier = "PHASE_A" },
                        new PhysType("PHT_P")  { Selected = true, Caption = $"{localizer["PHT_P"]}({localizer["PHASE_B"]})", AdditionalIdentifier = "PHASE_B" },
                        new PhysType("PHT_P")  { Selected = true, Caption = $"{localizer["PHT_P"]}({localizer["PHASE_C"]})", AdditionalIdentifier = "PHASE_C" },

                        new PhysType("PHT_Q")  { Selected = true, Caption = $"{localizer["PHT_Q"]}"},
                        new PhysType("PHT_Q")  { Selected = true, Caption = $"{localizer["PHT_Q"]}({localizer["PHASE_A"]})", AdditionalIdentifier = "PHASE_A" },
                        new PhysType("PHT_Q")  { Selected = true, Caption = $"{localizer["PHT_Q"]}({localizer["PHASE_B"]})", AdditionalIdentifier = "PHASE_B" },
                        new PhysType("PHT_Q")  { Selected = true, Caption = $"{localizer["PHT_Q"]}({localizer["PHASE_C"]})", AdditionalIdentifier = "PHASE_C" },
                        new PhysType("PHT_IDiff")  { Selected = true, Caption = $"{localizer["PHT_IDiff"]}"},
                        new PhysType("PHT_IDiffRel")  { Selected = true, Caption = $"{localizer["PHT_IDiffRel"]}"},
                        new PhysType("PHT_Uab1")  { Selected = true, Caption = $"{localizer["PHT_Uab1"]}"},
                        new PhysType("PHT_Ubc1")  { Selected = true, Caption = $"{localizer["PHT_Ubc1"]}"},
                        new PhysType("PHT_Uca1")  { Selected = true, Caption = $"{localizer["PHT_Uca1"]}"},

                        new PhysType("PHT_I_U")  { Selected = true, Caption = $"{localizer["PHT_I_U"]}({localizer["PHASE_A"]})", AdditionalIdentifier = "PHASE_A" },
                        new PhysType("PHT_I_U")  { Selected = true, Caption = $"{localizer["PHT_I_U"]}({localizer["PHASE_B"]})", AdditionalIdentifier = "PHASE_B" },
                        new PhysType("PHT_I_U")  { Selected = true, Caption = $"{localizer["PHT_I_U"]}({localizer["PHASE_C"]})", AdditionalIdentifier = "PHASE_C" },

                        new PhysType("PHT_Ua_Ub")  { Selected = true, Caption = $"{localizer["PHT_Ua_Ub"]}"},
                        new PhysType("PHT_Ub_Uc")  { Selected = true, Caption = $"{localizer["PHT_Ub_Uc"]}"},
                        new PhysType("PHT_Uc_Ua")  { Selected = true, Caption = $"{localizer["PHT_Uc_Ua"]}"},

                        new PhysType("PHT_sin")  { Selected = true, Caption = $"{localizer["PHT_sin"]}"},
                        new PhysType("PHT_sin")  { Selected = true, Caption = $"{localizer["PHT_sin"]}({localizer["PHASE_A"]})", AdditionalIdentifier = "PHASE_A" },
                        new PhysType("PHT_sin")  { Selected = true, Caption = $"{localizer["PHT_sin"]}({localizer["PHASE_B"]})", AdditionalIdentifier = "PHASE_B" },
                        new PhysType("PHT_sin")  { Selected = true, Caption = $"{localizer["PHT_sin"]}({localizer["PHASE_C"]})", AdditionalIdentifier = "PHASE_C" },
                        },

                    Array.Empty<TagCategory>()
                    );
                // Selections made in the list box go back into this array's PhysType objects
                // through the handler built in ConfigureCommonDataLayout.
                return CommonCfg.ConfigureCommonDataLayout(localizer, data);
            };
        }


        /// <summary>
        /// Only a Parameters builder here, with no CreateSMPM1 entry point.
        /// </summary>
        public static class CE4xxNetworkParameters
        {

            /// <summary>
            /// ChartType.List like the CE2xx pages. PHT_I is split into three entries by phase,
            /// while every other quantity appears once and without an AdditionalIdentifier. All
            /// entries start selected.
            /// </summary>
            public static Func<ICEStringLocalizer, MeasPageData> Parameters => (localizer) =>
            {
                var data = new MeasPageData(
                    "DT_PARAMETERS",
                    DateTimePeriodKind.CurrentDate,
                    null,
                    4,
                    ChartType.List,
                    new PhysType[]
                    {
                        new PhysType("PHT_I")  { Selected = true, Caption = $"{localizer["PHT_I"]}({localizer["PHASE_A"]})", AdditionalIdentifier = "PHASE_A" },
                        new PhysType("PHT_I")  { Selected = true, Caption = $"{localizer["PHT_I"]}({localizer["PHASE_B"]})", AdditionalIdentifier = "PHASE_B" },
                        new PhysType("PHT_I")  { Selected = true, Caption = $"{localizer["PHT_I"]}({localizer["PHASE_C"]})", AdditionalIdentifier = "PHASE_C" },
                        new PhysType("PHT_Uab1")  { Selected = true, Caption = $"{localizer["PHT_Uab1"]}"},
                        new PhysType("PHT_Ubc1")  { Selected = true, Caption = $"{localizer["PHT_Ubc1"]}"},
                        new PhysType("PHT_Uca1")  { Selected = true, Caption = $"{localizer["PHT_Uca1"]}"},
                        new PhysType("PHT_cos")  { Selected = true, Caption = $"{localizer["PHT_cos"]}"},
                        new PhysType("PHT_f")  { Selected = true, Caption = $"{localizer["PHT_f"]}"},
                        new PhysType("PHT_S")  { Selected = true, Caption = $"{localizer["PHT_S"]}"},
                        new PhysType("PHT_P")  { Selected = true, Caption = $"{localizer["PHT_P"]}"},
                        new PhysType("PHT_Q")  { Selected = true, Caption = $"{localizer["PHT_Q"]}"},
                        new PhysType("PHT_Ua_Ub")  { Selected = true, Caption = $"{localizer["PHT_Ua_Ub"]}"},
                        new PhysType("PHT_Ub_Uc")  { Selected = true, Caption = $"{localizer["PHT_Ub_Uc"]}"},
                        new PhysType("PHT_Uc_Ua")  { Selected = true, Caption = $"{localizer["PHT_Uc_Ua"]}"},
                        new PhysType("PHT_sin")  { Selected = true, Caption = $"{localizer["PHT_sin"]}"},
                        },

                    Array.Empty<TagCategory>()
                    );

                // No tag categories are passed, so the row ends up with just the physical-type
                // selector.
                return CommonCfg.ConfigureCommonDataLayout(localizer, data);
            };
        }

    }
}
