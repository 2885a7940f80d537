/*
 * Collects the measurement page layouts for this library as static properties that forward to
 * shared factories in CommonDataConfig, passing Main.StringLocalizer. Profile and Parameters are
 * common to all groups. The SPODES2, SPODES4 and SMPM groups each pick the matching factory
 * variant for the current, end-of-day and end-of-month pages.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonConfig;
using MeasPageData = Oblatia.AdminTools.DataModel.MeasurementPageData;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Datas;

static class Configs
{
    public static class PageData
    {
        /// <summary>
        /// Expression-bodied, so every read calls the factory again rather than returning a stored
        /// page.
        /// </summary>
        public static MeasPageData Profile => CommonDataConfig.ProfileCommonFactory.Create(Main.StringLocalizer);

        public static MeasPageData Parameters => CommonDataConfig.CE2xxNetworkParameters.Parameters(Main.StringLocalizer);


        public static class SPODES2
        {
            /// <summary>
            /// Each variant in these groups passes the same second argument, 4, to its factory.
            /// </summary>
            public static MeasPageData Current => CommonDataConfig.CurrentCommonFactory.CreateSPODES2(Main.StringLocalizer, 4);

            public static MeasPageData EndOfDay => CommonDataConfig.EndOfDayCommonFactory.CreateSPODES2(Main.StringLocalizer, 4);

            public static MeasPageData EndOfMonth => CommonDataConfig.EndOfMonthCommonFactory.CreateSPODES2(Main.StringLocalizer, 4);
        }

        public static class SPODES4
        {
            public static MeasPageData Current => CommonDataConfig.CurrentCommonFactory.CreateSPODES4(Main.StringLocalizer, 4);

            public static MeasPageData EndOfDay => CommonDataConfig.EndOfDayCommonFactory.CreateSPODES4(Main.StringLocalizer, 4);

            public static MeasPageData EndOfMonth => CommonDataConfig.EndOfMonthCommonFactory.CreateSPODES4(Main.StringLocalizer, 4);
        }

        public static class SMPM
        {
            /// <summary>
            /// The SMPM group calls the factories' CreateSMPM1 methods.
            /// </summary>
            public static MeasPageData Current => CommonDataConfig.CurrentCommonFactory.CreateSMPM1(Main.StringLocalizer, 4);

            public static MeasPageData EndOfDay => CommonDataConfig.EndOfDayCommonFactory.CreateSMPM1(Main.StringLocalizer, 4);

            public static MeasPageData EndOfMonth => CommonDataConfig.EndOfMonthCommonFactory.CreateSMPM1(Main.StringLocalizer, 4);
        }
    }
}
