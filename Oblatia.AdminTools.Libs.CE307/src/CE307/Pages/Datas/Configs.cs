/*
 * Groups ready-made MeasurementPageData builders for CE307 by protocol family. Profile and
 * Parameters are shared by all families, while SPODES2, SPODES4 and SMPM each expose Current,
 * EndOfDay and EndOfMonth. Every member is an expression-bodied property, so each read calls the
 * common factory again with Main.StringLocalizer instead of returning a stored instance.
 */
using Oblatia.AdminTools.DataModel;
using static Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Measurements;

namespace Oblatia.AdminTools.Libs.CE307.Pages.Datas
{
    internal static class Configs
    {
        public static class PageData
        {
            public static MeasurementPageData Profile =>
                ProfileCommonFactory.Create(Main.StringLocalizer);

            public static MeasurementPageData Parameters =>
                CE3xxNetworkParameters.Parameters(Main.StringLocalizer);

            public static class SPODES2
            {
                /// <summary>
                /// The same argument 4 goes to every Current, EndOfDay and EndOfMonth factory in
                /// all three families. The EndOfDay, EndOfMonth and SpecificEnergy pages also pass
                /// 4 when they build their own data.
                /// </summary>
                public static MeasurementPageData Current =>
                    CurrentCommonFactory.CreateSPODES2(Main.StringLocalizer, 4);

                public static MeasurementPageData EndOfDay =>
                    EndOfDayCommonFactory.CreateSPODES2(Main.StringLocalizer, 4);

                public static MeasurementPageData EndOfMonth =>
                    EndOfMonthCommonFactory.CreateSPODES2(Main.StringLocalizer, 4);
            }

            public static class SPODES4
            {
                public static MeasurementPageData Current =>
                    CurrentCommonFactory.CreateSPODES4(Main.StringLocalizer, 4);

                public static MeasurementPageData EndOfDay =>
                    EndOfDayCommonFactory.CreateSPODES4(Main.StringLocalizer, 4);

                public static MeasurementPageData EndOfMonth =>
                    EndOfMonthCommonFactory.CreateSPODES4(Main.StringLocalizer, 4);
            }

            public static class SMPM
            {
                /// <summary>
                /// The SMPM family calls the CreateSMPM1 variant of each common factory.
                /// </summary>
                public static MeasurementPageData Current =>
                    CurrentCommonFactory.CreateSMPM1(Main.StringLocalizer, 4);

                public static MeasurementPageData EndOfDay =>
                    EndOfDayCommonFactory.CreateSMPM1(Main.StringLocalizer, 4);

                public static MeasurementPageData EndOfMonth =>
                    EndOfMonthCommonFactory.CreateSMPM1(Main.StringLocalizer, 4);
            }
        }
    }
}
