/*
 * Supplies the CE210 measurement page descriptions as static properties, each built by a shared
 * common factory from this library's string localizer.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using static Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Measurements;

#pragma warning disable IDE0130
namespace Oblatia.AdminTools.Libs.CE210.Pages.Datas;
#pragma warning restore IDE0130

internal static class Configs
{
    public static class PageData
    {
        /// <summary>
        /// Each getter calls its factory on every access, and nothing is cached here. Current,
        /// end-of-day and end-of-month pass the same argument 8, while Profile and Parameters take
        /// only the localizer.
        /// </summary>
        public static MeasurementPageData Current
            => CurrentCommonFactory.CreateCommon(Main.StringLocalizer, 8);
        public static MeasurementPageData EndOfDay
            => EndOfDayCommonFactory.CreateCommon(Main.StringLocalizer, 8);
        public static MeasurementPageData EndOfMonth
            => EndOfMonthCommonFactory.CreateCommon(Main.StringLocalizer, 8);
        public static MeasurementPageData Profile
            => ProfileCommonFactory.Create(Main.StringLocalizer);
        public static MeasurementPageData Parameters
            => Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Measurements.CE2xxNetworkParameters.Parameters.Invoke(Main.StringLocalizer);
    }
}
