/*
 * Builds a page of device event journals from an XML resource embedded in a library assembly,
 * reads the selected journals from a device session and fills each journal's record list. The
 * constructor parses the resource once, keeping only journals that match the device version and
 * attaching a value-to-caption converter to each parameter. Exchange works out one read interval
 * from the page's read settings and reads every selected journal over it. It hands each result to
 * UpdateJournalData, which fills the records on its own thread. Load and Save move the page data
 * in and out of a key-value store under one fixed key.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Model;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Actions = Oblatia.AdminTools.DataModel.DeviceActionType;
using DateTimePeriodKind = Oblatia.AdminTools.DataModel.MeasurementDateTimePeriodKind;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages
{
    public abstract class EventLogsPageBase : Page
    {
        private readonly Runtime _runtime;

        private readonly string _configName;

        private readonly Assembly _libAssembly;

        private readonly StringLocalizerComposite _stringLocalizer;

        private readonly DeviceVersion _version;

        /// <summary>
        /// Store key shared by Load and Save, so state written by one is found by the other.
        /// </summary>
        private readonly string _pageStoreKey = "JOURNALS";

        public EventLogsPageBase(Assembly assembly, StringLocalizerComposite stringLocalizer, string configKey, DeviceVersion version, Runtime runtime)
        {
            _libAssembly = assembly;
            _stringLocalizer = stringLocalizer;
            _configName = configKey;
            _runtime = runtime;
            _version = version;

            // Journals are built from the embedded configuration before any Load, so a later load
            // works on an already populated list; CreateJournals returns an empty list when the
            // resource or its journal nodes are missing.
            Data = new JournalPageData
            {
                Journals = new ObservableCollection<JournalDescription>(CreateJournals(version))
            };
        }

        public override void Load(IKeyValueStore store)
        {
            // Throws only when Data holds something other than a JournalPageData.
            if (!(Data is JournalPageData data))
            {
                throw new ArgumentNullException(nameof(data));
            }

            Helper.LoadData(_pageStoreKey, data, store);
        }

        public override void Save(IKeyValueStore keyValueStore)
        {
            if (!(Data is JournalPageData data))
            {
                throw new ArgumentNullException(nameof(data));
            }

            Helper.SaveData(_pageStoreKey, data, keyValueStore);
        }

        public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
        {
            // The read loop runs inside Task.Run, and the task ends once every selected journal
            // has been read and handed off for filling.
            await Task.Run(async () =>
            {
                // Only reading is supported; any other action throws before the interval is worked
                // out.
                if (context.Action != Actions.Read)
                    throw new InvalidOperationException();

                if (Data is not JournalPageData data)
                    return;

                // An exception from GetReadInterval, such as an unsupported depth period, is
                // outside the per-journal try and so ends the whole Exchange.
                GetReadInterval(out DateTime from, out DateTime to);

                var checkedJournals = data.Journals.Where(x => x.IsSelected);

                foreach(var journal in checkedJournals)
                {
                    try
                    {
                        // The bounds are converted to UTC for the session, while the unconverted
                        // bounds are used later to filter the records.
                        var events = await context.Session.ReadEvents(journal.Symbol, from.ToUniversalTime(), to.ToUniversalTime(), cancellationToken).ConfigureAwait(true);

                        if (events.Count > 0)
                        {

                            _runtime.LogDebug($"({_version.DeviceLibrary}) Read : {journal.Caption}({journal.Symbol}); Params:");

                            // Only the first event's parameter keys are logged, as a sample of
                            // what the journal carries.
                            var eDeskr = events.AsIEnumerable().FirstOrDefault();

                            if(eDeskr.Value != null && eDeskr.Value.EventParameters != null) 
                            {
                                foreach(var para in eDeskr.Value.EventParameters.Keys) 
                                {
                                    _runtime.LogDebug($"{para}");
                                }
                            }
                        }

                        // Called even when no events came back, so the journal's old records are
                        // cleared and it shows as empty.
                        UpdateJournalData(journal, from, to, events);
                    }
                    catch (Exception e)
                    {
                        // Each journal is guarded separately, so a failing read is logged and the
                        // loop moves on to the next selected journal.
                        _runtime.LogWarning($"Error during reading {journal.Caption}; Error: {e.Message}");
                    }
                }

            }, cancellationToken);
        }

 
        private void UpdateJournalData(JournalDescription journal, DateTime from, DateTime to, TimestampSequence<Event> events)
        {
            // Filling runs on a new thread that is not awaited, so Exchange can return before the
            // records appear; locking journal.Data keeps the clear and the adds together against
            // other code that locks the same list.
            new System.Threading.Thread(() =>
            {
                lock (journal.Data)
                {
                try
                {
                journal.Data.Clear();

                // Each event becomes a record whose parameters carry both the raw value and a
                // caption from the parameter's converter; events without parameters get an empty
                // dictionary. Records outside from..to, bounds included, are dropped and the rest
                // are ordered newest first, so events fixed at 10:00, 12:00 and 11:00 are added as
                // 12:00, 11:00, 10:00.
                var list = events.AsIEnumerable()
                .Select(x =>
                    new JournalRecord
                    {
                        Fixed = x.Value.FixDt,
                        Parameters = x.Value.EventParameters?.ToDictionary
                        (
                            o => o.Key,
                            o => new RecordValue
                            {
                                Value = o.Value,
                                Caption = ResolveParameterValueCaption(journal.Symbol, o.Key, o.Value)
                            }
                        ) ?? new Dictionary<string, RecordValue>(),
                    }
                ).Where(x => x.Fixed >= from && x.Fixed <= to).OrderByDescending(x => x.Fixed);

                foreach (var x in list)
                {
                   journal.Data.Add(x);
                }
                }
                catch (Exception e)
                {
                    // The query is enumerated lazily, so records added before a failure stay in
                    // the list.
                    _runtime.LogWarning($"Error during filling {journal.Caption}; Error: {e.Message}");
                }
                }
            }).Start();
        }

        /// <summary>
        /// Looks up the converter of the named parameter in the named journal and applies it; when
        /// the journal, the parameter or its converter is not found, the raw value is returned
        /// unchanged.
        /// </summary>
        private string ResolveParameterValueCaption(string journalSymbol, string parameterSymbol, string parameterValue)
        {
            if (!(Data is JournalPageData data))
            {
                return parameterValue;
            }

            var converter = data.Journals.FirstOrDefault(x => x.Symbol == journalSymbol)?.Parameters.FirstOrDefault(x => x.Symbol == parameterSymbol)?.ValueConverter;

            return converter?.Invoke(parameterValue) ?? parameterValue;
        }

        private void GetReadInterval(out DateTime from, out DateTime to)
        {
            // Defaults used when Data is not page data or the selected setting matches none of the
            // cases below: from the start of 2001 up to now.
            from = new DateTime(2001, 1, 1);
            to = DateTime.Now;

            if (!(Data is JournalPageData data))
                return;

            // The active strategy key picks one setting object, and its runtime type decides how
            // the interval is formed.
            switch (data.ReadSettings[data.ReadDataStrategy])
            {
                case ReadDataStrategySettingAll _:
                    {
                        from = new DateTime(2001, 1, 1);
                        return;
                    }

                case ReadDataStrategySettingDepth depth:
                    {
                        to = DateTime.Now;

                        // Maps the period kind to a step back in time; Second and Current are
                        // rejected with ArgumentOutOfRangeException.
                        Func<DateTime, int, DateTime> func = depth.SelectedPeriodType switch
                        {
                            DateTimePeriodKind.Second    => throw new ArgumentOutOfRangeException(),
                            DateTimePeriodKind.Current   => throw new ArgumentOutOfRangeException(),
                            DateTimePeriodKind.Minute    => (dt, n) => dt.AddMinutes(-n),
                            DateTimePeriodKind.Hour      => (dt, n) => dt.AddHours(-n),
                            DateTimePeriodKind.Day       => (dt, n) => dt.AddDays(-n),
                            DateTimePeriodKind.Week      => (dt, n) => dt.AddDays(-n * 7),
                            DateTimePeriodKind.Month     => (dt, n) => dt.AddMonths(-n),
                            DateTimePeriodKind.Year      => (dt, n) => dt.AddYears(-n),
                            DateTimePeriodKind.Decade    => (dt, n) => dt.AddYears(-n * 10),
                            _                            => throw new ArgumentOutOfRangeException()
                        };

                        // Depth is cast to int; Week with a depth of 2 sets from to now minus 14
                        // days, and Month with 3 steps back three calendar months.
                        from = func(to, (int) depth.Depth);
                        return;
                    }
                case ReadDataStrategySettingInterval interval:
                    {
                        // An open end falls back to now, an open start to the 2001 default.
                        to = interval.To ?? DateTime.Now;
                        from = interval.From ?? new DateTime(2001, 1, 1);
                        return;
                    }
            }
        }

        /// <summary>
        /// The journal nodes are the children of the first child of the first entity element, and
        /// each needs a non-empty symbol attribute. A journal with a versions list is kept only if
        /// one item value equals the device version symbol; one with no versions applies to every
        /// version. Captions come from the localizer keyed by symbol, and every journal starts
        /// selected.
        /// </summary>
        private IEnumerable<JournalDescription> CreateJournals(DeviceVersion deviceVersion)
        {
            var journals = new List<JournalDescription>();

            using var resource = _libAssembly.GetManifestResourceStream(_configName);
            if (resource == null)
            {
                return journals;
            }

            // Comments are skipped so they do not show up as child nodes when journal and item
            // nodes are walked.
            var settings = new XmlReaderSettings { IgnoreComments = true };
            using var reader = XmlReader.Create(resource, settings);

            var xml = new XmlDocument();
            xml.Load(reader);

            var entities = xml.GetElementsByTagName("entity");
            var xmlJournals = entities[0]?.ChildNodes[0]?.ChildNodes;
            if (xmlJournals == null)
            {
                return journals;
            }

            foreach (XmlNode xmlNode in xmlJournals)
            {
                var versions = new List<string>();

                var journalsymbol = xmlNode.Attributes?["symbol"]?.Value ?? "";
                if (string.IsNullOrEmpty(journalsymbol))
                {
                    continue;
                }

                var versionsNode = xmlNode["versions"];
                if (versionsNode != null)
                    foreach (XmlElement versionItem in versionsNode)
                    {
                        // Only item children count: items with values A and B give versions [A,
                        // B], and a device symbol C then drops the journal.
                        if (versionItem.Name != "item") continue;

                        var version = versionItem.Attributes["value"]?.Value;
                        if (!string.IsNullOrEmpty(version))
                            versions.Add(version);
                    }
                

                if (versions.Count != 0 && !versions.Contains(deviceVersion.Symbol))
                {
                    continue;
                }

                var parameters = new List<JournalParameterDescription>();

                var xmlParameters = xmlNode["params"];
                if (xmlParameters != null)
                    foreach (XmlElement xmlParameter in xmlParameters)
                    {
                        if (xmlParameter.Name != "item") continue;

                        var parameterVersions = new List<string>();

                        var parameterSymbol = xmlParameter.Attributes["symbol"]?.Value;
                        if (string.IsNullOrEmpty(parameterSymbol))
                        {
                            continue;
                        }

                        if (parameterVersions.Count != 0 && !parameterVersions.Contains(deviceVersion.Symbol))
                        {
                            continue;
                        }

                        // A missing valueFormat attribute yields the identity converter.
                        var valueFormat = xmlParameter.Attributes["valueFormat"]?.Value;
                        var valueConverter = GetValueFormatter(valueFormat);

                        parameters.Add(new JournalParameterDescription
                        {
                            Symbol = parameterSymbol,
                            Caption = _stringLocalizer[parameterSymbol],
                            Versions = parameterVersions.ToArray(),
                            ValueConverter = valueConverter
                        });
                    }
                
                journals.Add(new JournalDescription
                {
                    Symbol = journalsymbol,
                    Caption = _stringLocalizer[journalsymbol],
                    Versions = versions.ToArray(),
                    Parameters = new ObservableCollection<JournalParameterDescription>(parameters),
                    IsSelected = true
                });
            }

            return journals;
        }

        /// <summary>
        /// Picks the converter for a valueFormat string by its prefix; a null or unrecognised
        /// format gives a converter that returns the value as is.
        /// </summary>
        private Func<string, string> GetValueFormatter(string? pSymbol)
        {
            if (pSymbol != null)
            {
                if (pSymbol.StartsWith("EPV_"))
                {
                    // The caption key is the format plus '_' plus the value, so format EPV_X with
                    // value 3 looks up EPV_X_3.
                    return  s => _stringLocalizer[pSymbol + "_" + s];
                }

                // Must be tested before the plain BIT_FLAGS prefix, which also matches this one.
                if (pSymbol.StartsWith("BIT_FLAGS_ADT"))
                {
                    // The slice drops the prefix, the one character after it and the last
                    // character, so BIT_FLAGS_ADT(CODES) yields CODES.
                    var symbol = pSymbol[("BIT_FLAGS_ADT".Length + 1)..^1];
                    var valueFormatter = GetValueFormatter(symbol);
                    return s =>
                    {
                        // The value is split at its last underscore that is followed only by
                        // digits: CODE_6 gives the data symbol CODE and the mask 6.
                        var match = new Regex(@"^(.*)_(\d+)$").Match(s);
                        if (!match.Success || !long.TryParse(match.Groups[2].Value, out long bitMask))
                        {
                            return match.Groups[2].Value;
                        }

                        string dataSymbol = match.Groups[1].Value;

                        var sb = new StringBuilder();
                        // Shifts the mask one bit per step until the shifted value is zero; for
                        // mask 6 the set bits have weights 2 and 4, giving lookups {symbol}_CODE_2
                        // and {symbol}_CODE_4.
                        for (long val = bitMask, j = 0; val != 0; j++)
                        {
                            val = bitMask >> (int) j;

                            if ((val & 1) != 0)
                            {
                                var b = Math.Pow(2, j);


                                string fullSymbol = $"{symbol}_{dataSymbol}_{b}";
                                string caption = _stringLocalizer[fullSymbol];

                                // A caption is kept only if the localizer returns non-blank text
                                // that differs from the key, so bits without a translation are
                                // left out; kept captions are separated by line breaks.
                                if (!string.IsNullOrWhiteSpace(caption) && caption != fullSymbol)
                                {
                                    sb.AppendLine(caption);
                                }
                            }
                        }

                        return sb.ToString();
                    };
                }

                if (pSymbol.StartsWith("BIT_FLAGS"))
                {
                    // Same slicing as above: BIT_FLAGS(ALARM) yields ALARM.
                    var symbol = pSymbol[("BIT_FLAGS".Length + 1)..^1];
                    var valueFormatter = GetValueFormatter(symbol);
                    return s =>
                    {
                        // A value that is not an integer is shown as is.
                        if (!long.TryParse(s, out long val))
                        {
                            return s;
                        }

                        var sb = new StringBuilder();

                        var power = 0;
                        var bitMask = val;

                        // For value 5, shifts 0, 1 and 2 give 5, 2 and 1, so weights 1 and 4 are
                        // looked up as ALARM_1 and ALARM_4; shift 3 gives 0 and ends the loop. A
                        // negative value skips the loop and gives an empty result.
                        while (bitMask > 0)
                        {
                            bitMask = val >> power;

                            var bit = bitMask & 1;

                            if (bit > 0)
                            {
                                var weight = Math.Pow(2, power);

                                var fullSymbol = $"{symbol}_{weight}";
                                var caption = _stringLocalizer[fullSymbol];

                                if (!string.IsNullOrWhiteSpace(caption) && caption != fullSymbol)
                                {
                                    sb.AppendLine(caption);
                                }
                                
                            }
                            power++;
                        }

                        // Zero has no set bits, so its own caption {symbol}_0 is appended, without
                        // the translation check used for set bits.
                        if(val == 0) sb.AppendLine(_stringLocalizer[$"{symbol}_{val}"]);

                        return sb.ToString();
                    };
                }
            }

            return s => s;
        }

    }
}
