/*
 * Builds measurement page definitions for the current and parameter pages. Each property getter
 * constructs a new MeasurementPageData on every access, so callers never share one instance.
 * Captions are looked up through Main.StringLocalizer at the time of the call.
 */
using Oblatia.AdminTools.DataModel;
using static Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils.Definitions;

namespace Oblatia.AdminTools.Libs.CE100.Pages.Datas
{
    static class Configs
    {
        public static class PageData
        {
            /// <summary>
            /// Current shows the Wai physical type, preselected, under one tariff tag category.
            /// </summary>
            public static MeasurementPageData Current
            {
                get
                {
                    var physType = new MeasurementPhysType("PHT_WAI")
                    {
                        Caption = Main.StringLocalizer["PHT_WAI"],
                        Selected = true
                    };

                    var tag0 = new MeasurementDataTag("T0")
                    {
                        Caption = "",
                        Selected = true
                    };

                    // Tag T0 is wrapped in TAG_CAT_TARIFF, the only tag category passed to the
                    // page.
                    var tagCat0 = new MeasurementTagCategory("TAG_CAT_TARIFF")
                    {
                        Caption = "",
                        Tags = [tag0]
                    };

                    return new MeasurementPageData("DT_CURRENT", MeasurementDateTimePeriodKind.MainPartInDays, null, 4, MeasurementChartType.Area, [PhysTypes.Wai.Create(Main.StringLocalizer, true)], [tagCat0]);
                }
            }

            public static MeasurementPageData Parameters
            {
                get
                {
                    // Parameters selects four physical types (U, I, f, cos) and passes an empty
                    // category list, so the page carries no tags.
                    return new MeasurementPageData("DT_PARAMETERS", MeasurementDateTimePeriodKind.MainPartInDays, null, 4, MeasurementChartType.Area, [PhysTypes.U.Create(Main.StringLocalizer, true), PhysTypes.I.Create(Main.StringLocalizer, true), PhysTypes.f.Create(Main.StringLocalizer, true), PhysTypes.cos.Create(Main.StringLocalizer, true)], []);
                }
            }

        }
    }

}
