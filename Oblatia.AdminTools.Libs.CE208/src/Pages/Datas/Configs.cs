/*
 * Collects the measurement descriptions that the CE208 data pages pass to their base classes. Each
 * one is built by a factory from the common library, using the module's string localizer.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CE208.Pages.Datas
{
    static class Configs
    {
        public static class PageData
        {
            /// <summary>
            /// These properties are expression-bodied, so every read calls the factory again rather
            /// than returning a stored object. Current, EndOfDay and EndOfMonth all pass 8 to
            /// CreateCommon.
            /// </summary>
            public static MeasurementPageData Current => Libs.CEDlmsMeterCommon.CommonPages.Data.Measurements.CurrentCommonFactory.CreateCommon(Main.StringLocalizer, 8);
            public static MeasurementPageData EndOfDay => Libs.CEDlmsMeterCommon.CommonPages.Data.Measurements.EndOfDayCommonFactory.CreateCommon(Main.StringLocalizer, 8);
            public static MeasurementPageData EndOfMonth => Libs.CEDlmsMeterCommon.CommonPages.Data.Measurements.EndOfMonthCommonFactory.CreateCommon(Main.StringLocalizer, 8);
            /// <summary>
            /// Profile and Parameters use other factory methods, which take only the localizer.
            /// </summary>
            public static MeasurementPageData Profile => Libs.CEDlmsMeterCommon.CommonPages.Data.Measurements.ProfileCommonFactory.Create(Main.StringLocalizer);
            public static MeasurementPageData Parameters => Libs.CEDlmsMeterCommon.CommonPages.Data.Measurements.CE2xxNetworkParameters.Parameters(Main.StringLocalizer);
        }
    }
}
