/*
 * Builds the CE310 measurement page definitions that the data pages use. Each property is
 * expression-bodied, so every read calls its factory again with Main.StringLocalizer. The
 * end-of-day, end-of-month and current factories also receive 8.
 */
using Oblatia.AdminTools.DataModel;
using static Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Measurements;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading.Common;
using Oblatia.AdminTools.Libs.CE310.Consts;
using Oblatia.AdminTools.Libs.CEDevice;
using static Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Measurements.ThreePhasesMetersFactories;

namespace Oblatia.AdminTools.Libs.CE310.Configs
{
    internal static class PageData
    {
        static public MeasurementPageData EndOfDay => EndOfDaySPODESv4( Main.StringLocalizer, 8 );
        static public MeasurementPageData EndOfMonth => EndOfMonthSPODESv4( Main.StringLocalizer, 8 );
        static public MeasurementPageData Current => CurrentSpodesV4( Main.StringLocalizer, 8 );
        static public MeasurementPageData Profile => ProfileCommonFactory.Create(Main.StringLocalizer);

        /// <summary>
        /// Invoke is called on CE3xxNetworkParameters.Parameters with the localizer, unlike the
        /// direct factory calls above.
        /// </summary>
        static public MeasurementPageData Parameters => CE3xxNetworkParameters.Parameters.Invoke(Main.StringLocalizer);
    }
}
