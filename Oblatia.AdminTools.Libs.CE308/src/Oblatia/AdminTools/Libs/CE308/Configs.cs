/*
 * Supplies the CE308 measurement page data that the data pages hand to their base classes. Each
 * property builds its value from a shared factory using the CE308 localizer.
 */
using Oblatia.AdminTools.DataModel;
using static Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Measurements;

namespace Oblatia.AdminTools.Libs.CE308
{
    static class Configs
    {
        public static class PageData
        {
            /// <summary>
            /// The property is expression-bodied, so the factory runs again on every read rather
            /// than once. EndOfDay and EndOfMonth follow the same pattern with the same 8.
            /// </summary>
            public static DataModel.MeasurementPageData Current => ThreePhasesMetersFactories.CurrentSpodesV4(Main.StringLocalizer, 8);
            public static DataModel.MeasurementPageData EndOfDay => ThreePhasesMetersFactories.EndOfDaySPODESv4(Main.StringLocalizer, 8);
            public static DataModel.MeasurementPageData EndOfMonth => ThreePhasesMetersFactories.EndOfMonthSPODESv4(Main.StringLocalizer, 8);
            public static DataModel.MeasurementPageData Profile => ProfileCommonFactory.Create(Main.StringLocalizer);
            public static MeasurementPageData Parameters => CEDlmsMeterCommon.CommonPages.Data.Measurements.CE3xxNetworkParameters.Parameters.Invoke(Main.StringLocalizer);

        };
    }
}
