/*
 * Wraps a reading strategy so that end-of-day and end-of-month readings are shifted back by one
 * day or one month. Each wrapper passes two handlers to DecoratorStrategy: the one marked From
 * widens the requested range by one period on each side and keeps To before the current day or
 * month. The one marked Result moves each stored record's FixDt back one period and keeps only
 * records whose shifted date falls inside that range.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading.Common;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Datas;

public class DecoratorStrategyCE805M
{
	public static ReadingStrategy Decorated_CE805M_EndOfDayShift(ReadingStrategy original)
		=> new DecoratorStrategy(original,
			new ReadMeasurementDecoratorHandler(async (data, _, _) => //From
				{
					var date = DateTime.Today;

					// Example: From 10 Mar and To 12 Mar become 9 Mar and 13 Mar; if today is 13
					// Mar, To reaches today and drops to 12 Mar.
					data.From = data.From?.AddDays(-1);
					data.To = data.To?.AddDays(1);

					if (data.To?.Date >= date)
					{
						data.To = date.AddDays(-1);
					}
				}), 
			new ReadMeasurementDecoratorHandler(async (data, _, _) => //Result
				{
					var items = new ObservableCollection<MeasurementData>();
					var dateFrom = data.From!.Value.Date;
					var dateTo = data.To!.Value.Date;

					foreach (var measurementData in data.Store)
					{
						// FixDt is changed on the record itself, so the shift also shows wherever
						// that record is referenced. Example: a record fixed on 13 Mar becomes 12
						// Mar and falls inside 9–12 Mar.
						measurementData.FixDt = measurementData.FixDt?.AddDays(-1);
						var fixDt = measurementData.FixDt!.Value.LocalDateTime.Date;

						// The comparison uses the local date against the local range bounds.
						if (fixDt >= dateFrom && fixDt <= dateTo)
						{
							items.Add(measurementData);
						}
					}

					data.Store = items;
				}
			)
		);

	public static ReadingStrategy Decorated_CE805M_EndOfMonthShift(ReadingStrategy original)
		=> new DecoratorStrategy(original,
			new ReadMeasurementDecoratorHandler(async (data, _, _) => //From
				{
					var date = DateTime.Today;

					data.From = data.From?.AddMonths(-1);
					data.To = data.To?.AddMonths(1);

					// Compares by year and month only. Example: today 15 Jun and To in Jun or
					// later becomes 15 May.
					if (data.To?.Year > date.Year || (data.To?.Year == date.Year && data.To?.Month >= date.Month))
					{
						data.To = date.AddMonths(-1);
					}
				}),
			new ReadMeasurementDecoratorHandler(async (data, _, _) => //Result
				{
					var items = new ObservableCollection<MeasurementData>();
					// Both bounds and each record date are cut to the first of their month, so the
					// filter keeps whole months.
					var dateFrom = new DateTime(data.From!.Value.Year, data.From!.Value.Month, 1);
					var dateTo = new DateTime(data.To!.Value.Year, data.To!.Value.Month, 1);

					foreach (var measurementData in data.Store)
					{
						measurementData.FixDt = measurementData.FixDt?.AddMonths(-1);
						var fixDt = new DateTime(measurementData.FixDt!.Value.LocalDateTime.Year, measurementData.FixDt!.Value.LocalDateTime.Month, 1);

						if (fixDt >= dateFrom && fixDt <= dateTo)
						{
							items.Add(measurementData);
						}
					}

					data.Store = items;
				}
			)
		);
}
