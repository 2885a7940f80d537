/*
 * Implements a meter journal page that lists event journals described in an embedded XML resource
 * and persists their selection under a fixed store key. On a Read exchange it reads the selected
 * journals over a computed time interval. The constructor parses the resource into
 * JournalDescription entries, filtered by device version. Exchange calls GetReadInterval, reads
 * each selected journal through the session and passes the events to UpdateJournalData, which
 * rebuilds that journal's records on the main-thread dispatcher. Captions of parameter values go
 * through converters that GetValueFormatter builds from the resource's valueFormat attribute.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Model;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Journals
{
    public abstract class EventLogsPageBase : AtDataModel.Page
    {
        /// <summary>
        /// Load and Save both use this key, so a saved selection is restored only under the same
        /// key.
        /// </summary>
        private readonly string _pageStoreKey = "JOURNALS";

        private readonly Runtime _runtime;
        private readonly string _configName;
        private readonly Assembly _libAssembly;
        private readonly StringLocalizerComposite _stringLocalizer;
        private readonly DeviceVersion _version;

        public EventLogsPageBase([NotNull] Assembly assembly, [NotNull] StringLocalizerComposite stringLocalizer, [NotNull] string configKey, [NotNull] AtDataModel.DeviceVersion version, Runtime runtime)
        {
            _libAssembly = assembly;
            _stringLocalizer = stringLocalizer;
            _configName = configKey;
            _runtime = runtime;
            _version = version;

            // Journals are built here, once per page instance; a missing resource yields an empty
            // journal list rather than an error.
            var data = new JournalPageData
            {
                Journals = new ObservableCollection<JournalDescription>(CreateJournals(version)),
            };
            Data = data;
        }

        public override void Load(IKeyValueStore store)
        {
            // Load and Save throw ArgumentNullException when Data holds anything other than
            // JournalPageData.
            var data = Data as JournalPageData;
            if (data is null)
                throw new ArgumentNullException(nameof(data));

            Helper.LoadData(_pageStoreKey, data, store);
        }

        public override void Save(IKeyValueStore keyValueStore)
        {
            var data = Data as JournalPageData;
            if (data is null)
                throw new ArgumentNullException(nameof(data));

            Helper.SaveData(_pageStoreKey, data, keyValueStore);
        }

        public override async Task Exchange([NotNull] PageExchangeContext context, CancellationToken cancellationToken)
        {
            // Only Actions.Read is handled; any other action throws InvalidOperationException.
            switch (context.Action)
            {
                case Actions.Read:
                    {
                        var n = Data;
                        if (!(n is JournalPageData data)) return;

                        // The interval is computed once and applies to every selected journal.
                        GetReadInterval(out DateTime from, out DateTime to);

                        var checkedJournals = data.Journals.Where(x => x.IsSelected);
                        foreach (var journal in checkedJournals)
                        {
                            // A failure on one journal is logged as a warning and the loop moves
                            // on, so the remaining selected journals are still read; a
                            // cancellation exception is caught here too.
                            try
                            {
                                var events = await context.Session.ReadEvents(journal.Symbol, from, to, cancellationToken).ConfigureAwait(true);
                                if (events.Count > 0)
                                {
                                    _runtime.LogDebug($"({_version.DeviceLibrary}) Read : {journal.Caption}({journal.Symbol}); Params:");
                                    // Only the first event's parameter names are logged, as a
                                    // sample of the keys this journal returns.
                                    var eDeskr = events.AsIEnumerable().FirstOrDefault();
                                    if (eDeskr.Value is not null && eDeskr.Value.EventParameters is not null)
                                    {
                                        foreach (var para in eDeskr.Value.EventParameters.Keys)
                                        {
                                            _runtime.LogDebug(para ?? "");
                                        }
                                    }
                                }

                                UpdateJournalData(journal, from, to, events);
                            }
                            catch (Exception ex)
                            {
                                _runtime.LogWarning("Error during reading " + journal.Caption + "; Error: " + ex.Message);
                                continue;
                            }
                        }
                        break;
                    }
                default: throw new InvalidOperationException();
            }

        }

        private void UpdateJournalData(JournalDescription journal, DateTime from, DateTime to, TimestampSequence<Event> events)
        {
            var dispatcher = GlobalAdminToolsRuntimeContext.GetConfig().MainThreadDispatcher;
            // Clearing and refilling run inside one dispatcher call, so both happen on the main
            // thread.
            dispatcher.Invoke(() =>
            {
                journal.Data.Clear();

                // Events are mapped first, and records outside from..to (inclusive at both ends)
                // are dropped. The rest are added newest first, and an event without parameters
                // gets an empty dictionary.
                var nitems = from x in events.AsIEnumerable()
                             select new JournalRecord
                             {
                                 Fixed = x.Value.FixDt,

                                 Parameters = x.Value.EventParameters?.ToDictionary(d => d.Key, v => new RecordValue
                                 {
                                     Value = v.Value,
                                     Caption = ResolveParameterValueCaption(journal.Symbol, v.Key, v.Value),
                                 }) ?? new Dictionary<string, RecordValue>()
                             }
                into item
                             where item.Fixed >= @from && item.Fixed <= to
                             orderby item.Fixed descending
                             select item;

                foreach (var e in nitems)
                {
                    journal.Data.Add(e);
                }
            });
        }

        /// <summary>
        /// Finds the converter by journal symbol and then parameter symbol. If either is unknown,
        /// or Data is not JournalPageData, the raw value is returned unchanged.
        /// </summary>
        private string ResolveParameterValueCaption(string journalSymbol, string parameterSymbol, string parameterValue)
        {
            if (Data is not JournalPageData data) return parameterValue;

            var journal = data.Journals.FirstOrDefault(x => x.Symbol == journalSymbol);
            var formatter = journal?.Parameters.FirstOrDefault(x => x.Symbol == parameterSymbol)?.ValueConverter;
            return formatter?.Invoke(parameterValue) ?? parameterValue;
        }

        /// <summary>
        /// The defaults (a fixed earliest date up to now) apply when Data isn't JournalPageData or
        /// the selected setting matches no case. Example: a depth setting of 3 with Week gives from
        /// = now minus 21 days, while Month with 2 uses AddMonths, so calendar month lengths apply.
        /// </summary>
        private void GetReadInterval(out DateTime from, out DateTime to)
        {
            from = new DateTime(2001, 1, 1);
            to = DateTime.Now;

            if (Data is not JournalPageData data) return;

            switch (data.ReadSettings[data.ReadDataStrategy])
            {
                case ReadDataStrategySettingAll:
                    from = new DateTime(2001, 1, 1);
                    return;

                // Decade and Year throw ArgumentOutOfRangeException, as does any unlisted kind;
                // Years and TenYears handle year-based depths.
                case ReadDataStrategySettingDepth depthSetting:
                    to = DateTime.Now;
                    Func<DateTime, int, DateTime> subtractDate = depthSetting.SelectedPeriodType switch
                    {
                        DateTimePeriodKind.Decade => throw new ArgumentOutOfRangeException(),
                        DateTimePeriodKind.Year => throw new ArgumentOutOfRangeException(),
                        DateTimePeriodKind.Minute => (dt, n) => dt.AddMinutes(-n),
                        DateTimePeriodKind.Hour => (dt, n) => dt.AddHours(-n),
                        DateTimePeriodKind.Day => (dt, n) => dt.AddDays(-n),
                        DateTimePeriodKind.Week => (dt, n) => dt.AddDays(-n * 7),
                        DateTimePeriodKind.Month => (dt, n) => dt.AddMonths(-n),
                        DateTimePeriodKind.Years => (dt, n) => dt.AddYears(-n),
                        DateTimePeriodKind.TenYears => (dt, n) => dt.AddYears(-n * 10),
                        _ => throw new ArgumentOutOfRangeException(),
                    };
                    from = subtractDate(to, (int)depthSetting.Depth);
                    return;

                case ReadDataStrategySettingInterval intervalSetting:
                    // Either bound may be open: a missing To means now, and a missing From means
                    // the fixed earliest date.
                    to = intervalSetting.To ?? DateTime.Now;
                    from = intervalSetting.From ?? new DateTime(2001, 1, 1);
                    return;

            }
        }

        /// <summary>
        /// Journal nodes are the children of the first child of the first "entity" element. Each
        /// node needs a non-empty symbol attribute or it is skipped.
        /// </summary>
        private IEnumerable<JournalDescription> CreateJournals(DeviceVersion deviceVersion)
        {
            var journals = new List<JournalDescription>();

            // The resource name is the config key passed to the constructor; the stream and the
            // reader are disposed when the method returns.
            using var stream = _libAssembly.GetManifestResourceStream(_configName);
            if (stream is null)
            {
                return journals;
            }

            var xmlReaderSettings = new XmlReaderSettings { IgnoreComments = true };
            using var xmlReader = XmlReader.Create(stream, xmlReaderSettings);

            XmlDocument document = new XmlDocument();
            document.Load(xmlReader);
            XmlNodeList closeOpenList = document.GetElementsByTagName("entity");
            XmlNodeList? nodesList = closeOpenList[0]?.ChildNodes[0]?.ChildNodes;
            if (nodesList != null)
                foreach (XmlNode node in nodesList)
                {
                    var journalVersions = new List<string>();

                    var symbol = node.Attributes?["symbol"]?.Value ?? "";
                    if (string.IsNullOrEmpty(symbol))
                    {
                        continue;
                    }

                    var versionEl = node["versions"];
                    if (versionEl != null)
                        foreach (XmlElement item in versionEl)
                        {
                            if (item.Name != "item") continue;
                            var version = item.Attributes["value"]?.Value;
                            if (!string.IsNullOrEmpty(version)) journalVersions.Add(version);
                        }

                    // An empty versions list means the journal applies to every device version;
                    // otherwise the device's Symbol must be listed. For example, versions v1 and
                    // v2 with device symbol v3 skip the journal.
                    if (journalVersions.Count != 0 && !journalVersions.Contains(deviceVersion.Symbol))
                    {
                        continue;
                    }

                    var parameters = new List<JournalParameterDescription>();
                    var paramsEl = node["params"];
                    if (paramsEl != null)
                        foreach (XmlElement item in paramsEl)
                        {
                            // Parameter items without a non-empty symbol are skipped, and captions
                            // come from the localizer keyed by the symbol.
                            if (item.Name != "item") continue;
                            var parameterVersions = new List<string>();
                            var symbol2 = item.Attributes["symbol"]?.Value;
                            if (string.IsNullOrEmpty(symbol2))
                            {
                                continue;
                            }
                            if (parameterVersions.Count != 0 && !parameterVersions.Contains(deviceVersion.Symbol))
                            {
                                continue;
                            }
                            var value = item.Attributes["valueFormat"]?.Value;
                            // A missing valueFormat still yields a converter, one that returns
                            // values unchanged.
                            var valueConverter = GetValueFormatter(value);

                            parameters.Add(new JournalParameterDescription()
                            {
                                Symbol = symbol2,
                                Caption = _stringLocalizer[symbol2],
                                Versions = parameterVersions.ToArray(),
                                ValueConverter = valueConverter
                            });
                        }

                    journals.Add(new JournalDescription
                    {
                        Symbol = symbol,
                        Caption = _stringLocalizer[symbol],
                        Versions = journalVersions.ToArray(),
                        Parameters = new ObservableCollection<JournalParameterDescription>(parameters),
                    });
                }


            return journals;
        }

        /// <summary>
        /// A format starting with EPV_ maps each raw value to the localized string keyed by format,
        /// underscore and value. For example, format EPV_A with value 2 looks up EPV_A_2. Any other
        /// or missing format returns the value as is.
        /// </summary>
        private Func<string, string> GetValueFormatter(string? pSymbol)
        {
            if (pSymbol != null)
            {
                if (pSymbol.StartsWith("EPV_") == true)
                {
                    return s => _stringLocalizer[pSymbol + "_" + s];
                }
            }
            return s => s;
        }


    }
}
