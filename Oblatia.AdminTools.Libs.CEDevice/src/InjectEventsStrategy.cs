/*
 * Copies an event into every journal page whose journals include the event's type symbol, adding
 * one record per matching page, stamped with the event's fix time.
 */
namespace Oblatia.AdminTools.Libs.CEDevice
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using global::Oblatia.AdminTools.DataModel.Common.UILib;
	using global::Oblatia.Hes.Exchanger.Core.Abstractions;
	using global::Oblatia.Hes.Exchanger.Core.Model;

	/// <summary>
	/// Inject event into journals by event type symbool
	/// </summary>
	public class InjectEventsStrategy : IInjectEventsStrategy
	{
		public required Func<CEDeviceConfiguration> ConfigurationProvider { get; set; }

		/// <summary>
		/// Read through the provider on each access, so a replaced configuration is used without
		/// rebuilding the strategy.
		/// </summary>
		public CEDeviceConfiguration Configuration => ConfigurationProvider();

		public Action<Event, DataModel.JournalRecord>? OnBeforeFixEvent { get; set; }

		public void Inject(Event e)
		{
			var pageData = Configuration.Pages.Select(x => x.Value.Data).OfType<DataModel.JournalPageData>().Where(x => x.Journals.Any(y => y.Symbol == e.EventTypeSymbol));
			foreach (var journalPageData in pageData)
			{
				// Only the first journal with this symbol on a page receives the record.
				var journalDescription = journalPageData.Journals.FirstOrDefault(x => x.Symbol == e.EventTypeSymbol);
				if (journalDescription is not null)
				{
					var rdata = new Dictionary<string, DataModel.RecordValue>();

					foreach (var param in journalDescription.Parameters)
					{
						// Every journal parameter gets a value; any the event lacks, or all of
						// them when EventParameters is null, are stored as an empty string.
						if (e.EventParameters?.TryGetValue(param.Symbol, out var paramValue) ?? false)
						{
							rdata[param.Symbol] = new DataModel.RecordValue
							{
								Value = paramValue
							};
						}
						else
						{
							rdata[param.Symbol] = new DataModel.RecordValue
							{
								Value = ""
							};
						}
					}

					var rec = new DataModel.JournalRecord
					{
						Fixed = e.FixDt,
						Parameters = rdata
					};

					// Runs before the record is added, so a handler can adjust it.
					OnBeforeFixEvent?.Invoke(e, rec);
					journalDescription.Data.Add(rec);
				}
			}
		}
	}
}
