/*
 * Exposes the measurement page definitions for current, end-of-day, end-of-month, profile and
 * network parameter data as static properties. Each property passes the library's shared string
 * localizer to a common factory. The properties are expression-bodied, so every read calls the
 * factory again and nothing is cached here.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE401;
using static Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Measurements;

namespace Oblatia.AdminTools.Libs.C401.Pages.Datas
{
	#region Отдельная группа PageData (Текущие, Мгновенные, ГТН, Послесуточные, Помесячные):
	internal static class Configs
	{
		public static class PageData
		{
			/// <summary>
			/// The same argument 8 is passed to all three three-phase factories, so changing it for
			/// one page leaves the others unchanged.
			/// </summary>
			public static MeasurementPageData Current
				=> ThreePhasesMetersFactories.CurrentSpodesV4(Main.StringLocalizer, 8);
			public static MeasurementPageData EndOfDay
				=> ThreePhasesMetersFactories.EndOfDaySPODESv4(Main.StringLocalizer, 8);

			public static MeasurementPageData EndOfMonth
				=> ThreePhasesMetersFactories.EndOfMonthSPODESv4(Main.StringLocalizer, 8);

			public static MeasurementPageData Profile
				=> ProfileCommonFactory.Create(Main.StringLocalizer);

			public static MeasurementPageData Parameters
				=> CE4xxNetworkParameters.Parameters.Invoke(Main.StringLocalizer);

		}
	}
	#endregion Отдельная группа PageData (Текущие, Мгновенные, ГТН, Послесуточные, Помесячные)
}
