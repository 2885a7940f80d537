/*
 * Static helpers that move data between meter admin page models, a key-value store and a device
 * session. SaveData writes a page as JSON under a key, and the LoadData overloads read it back
 * into page objects that are already built, copying only entries whose symbols still match. The
 * measurement readers turn the selected physical types (with the tariff variant, crossed with the
 * selected tariff tags) into descriptors. They widen the requested interval by the device time
 * offset and refill the page's Store with the results. The tariff schedule helpers convert between
 * a JSON schedule held in a device state and the page's day, week and season collections, and
 * activation invokes a device operation named by a symbol.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.Cloud.Primitives.Common.Enums;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Cloud.Primitives.Exchange.TariffSchedule;
using System.Text.Json;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon;

public static class Helper
{
    /// <summary>
    /// The client address entry must be present and numeric, or the lookup or int.Parse throws; a
    /// number that is not a defined SPODES_AUTH_LEVEL value maps to none.
    /// </summary>
    public static SPODES_AUTH_LEVEL GetAuthLevel(Dictionary<string, string> protocolLevel)
    {
        var authLevelValue = int.Parse(protocolLevel["DLMS_CLIENT_ADDRESS"]);
        if (!Enum.IsDefined(typeof(SPODES_AUTH_LEVEL), authLevelValue))
        {
            return SPODES_AUTH_LEVEL.none;
        }
        return (SPODES_AUTH_LEVEL)authLevelValue;
    }

    public static void SaveData<T>(string dataKey, T data, IKeyValueStore store)
        where T : PageDataBase
    {
        // Serializes with the generic type T, so the JSON holds the members visible on T as the
        // caller typed it.
        var serialized = JsonSerializer.Serialize(data);
        store.Save(dataKey, serialized);
    }

    /// <summary>
    /// Restores saved state into a page that already holds its current physical types and tag
    /// categories, so saved entries with no matching symbol are dropped rather than added.
    /// </summary>
    public static void LoadData(string dataKey, MeasurementPageData data, IKeyValueStore store)
    {
        var serialized = store.Load(dataKey);
        if (serialized == null)
        {
            return;
        }

        // Any exception, including bad JSON, ends the load silently; fields copied before the
        // failure keep their restored values.
        try
        {
            var storedData = JsonSerializer.Deserialize<MeasurementPageData>(serialized);
            if (storedData == null)
            {
                return;
            }

            data.From = storedData.From;
            data.To = storedData.To;
            foreach (var it in storedData.PhysTypes)
            {
                // A physical type is matched on both Symbol and AdditionalIdentifier, so two saved
                // types that share a symbol restore separately.
                var ph = data.PhysTypes.FirstOrDefault(x => x.Symbol == it.Symbol && x.AdditionalIdentifier == it.AdditionalIdentifier);
                if (ph != null)
                {
                    ph.Selected = it.Selected;
                }
            }

            foreach (var it in storedData.TagCategories)
            {
                var tc = data.TagCategories.FirstOrDefault(x => x.Symbol == it.Symbol);
                if (tc != null)
                {
                    foreach (var tag in it.Tags)
                    {
                        var t = tc.Tags.FirstOrDefault(x => x.Symbol == tag.Symbol);
                        if (t != null)
                        {
                            t.Selected = tag.Selected;
                        }

                    }
                }

            }

            // Unlike the selections, which are merged, the stored measurements replace the current
            // contents of Store entirely.
            data.Store.Clear();
            foreach (var it in storedData.Store)
            {
                data.Store.Add(it);
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Restores the read strategy, the per-strategy settings and, for each journal that still
    /// exists by symbol, its selection, open state and saved records.
    /// </summary>
    public static void LoadData(string dataKey, JournalPageData data, IKeyValueStore store)
    {
        var serialized = store.Load(dataKey);
        if (serialized == null)
        {
            return;
        }

        try
        {
            var storedData = JsonSerializer.Deserialize<JournalPageData>(serialized);
            if (storedData == null)
            {
                return;
            }
            data.ReadDataStrategy = storedData.ReadDataStrategy;
            foreach (var (strategy, settings) in storedData.ReadSettings)
            {
                // Indexing throws if a saved strategy has no entry in the current ReadSettings;
                // the catch below then skips the rest of the load, including all journals.
                data.ReadSettings[strategy].CopyFrom(settings);
            }
            foreach (var it in storedData.Journals)
            {
                var j = data.Journals.FirstOrDefault(x => x.Symbol == it.Symbol);
                if (j != null)
                {
                    j.IsSelected = it.IsSelected;
                    j.IsOpen = it.IsOpen;
                    // The lookup holds the journal's current parameters; ToDictionary throws if
                    // two of them share a symbol.
                    var paramsMap = j.Parameters.ToDictionary(x => x.Symbol, x => x);
                    // Saved records are rebuilt keeping only parameters the journal still defines,
                    // and each caption is recomputed with that parameter's ValueConverter when one
                    // is set, otherwise the raw value is reused.
                    foreach (var d in it.Data.Select(x =>
                        new JournalRecord
                        {
                            Fixed = x.Fixed,
                            Parameters = x.Parameters
                                .Where(parameter => paramsMap.ContainsKey(parameter.Key))
                                .ToDictionary(
                                    parameter => parameter.Key,
                                    parameter =>
                                        new RecordValue
                                        {
                                            Value = parameter.Value.Value,
                                            Caption = paramsMap[parameter.Key].ValueConverter is not null
                                                ? paramsMap[parameter.Key].ValueConverter!(parameter.Value.Value)
                                                : parameter.Value.Value
                                        })
                        }))
                    {
                        // Records are appended, not substituted, so loading into a journal that
                        // already has data keeps the old records as well.
                        j.Data.Add(d);
                    }
                }
            }

        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Builds one descriptor for each pair of a selected physical type and a selected tariff tag,
    /// then reads them in one request.
    /// </summary>
    public static async Task ReadMeasurementWithTariffs(MeasurementPageData data, IDeviceSession session, CancellationToken cancellation)
    {
        var descriptors = new List<MeasurementDescriptor>();
        // Maps a tag category symbol to the symbols of its selected tags; categories with nothing
        // selected get no entry.
        var tagsDict = new Dictionary<string, HashSet<string>>();
        foreach (var tagCat in data.TagCategories)
        {
            foreach (var tag in tagCat.Tags)
            {
                if (tag.Selected)
                {
                    if (!tagsDict.TryGetValue(tagCat.Symbol, out var hashSet))
                    {
                        hashSet = new HashSet<string>();
                        tagsDict[tagCat.Symbol] = hashSet;
                    }
                    hashSet.Add(tag.Symbol);
                }
            }
        }

        foreach (var x in data.PhysTypes)
        {
            if (!x.Selected)
            {
                continue;
            }

            // Requires at least one selected tag in the TAG_CAT_TARIFF category when any physical
            // type is selected, since the indexer throws KeyNotFoundException otherwise. Example:
            // types A and B with tariffs T1 and T2 selected give four descriptors, A-T1, A-T2,
            // B-T1 and B-T2.
            foreach (var tagValue in tagsDict["TAG_CAT_TARIFF"])
            {
                var tagsDictionary = new Dictionary<string, string>
                {
                    ["TAG_CAT_TARIFF"] = tagValue
                };
                var timePeriodKind = TimePeriodKindToHesPeriodValue(data.TimePeriodKind);
                uint? dateTimePeriodValue = data.DateTimePeriodValue is null
                    ? null
                    : (uint)data.DateTimePeriodValue;
                var d = new MeasurementDescriptor(
                        data.DataType,
                        x.Symbol,
                        tagsDictionary,
                        timePeriodKind,
                        dateTimePeriodValue);
                descriptors.Add(d);
            }
        }

        // With nothing to read, no request is made and Store keeps its previous contents.
        if (descriptors.Count > 0)
        {
            var (from, to) = await AdjustReadIntervalWithDeviceTimeOffset(data, session);
            var request = await session.ReadMeasurements(
                descriptors,
                from,
                to,
                cancellation);
            data.Store.Clear();
            foreach (var it in request)
            {
                foreach (var x in it.Value.ToArray())
                {
                    var m = x;
                    var tags = new Dictionary<string, MeasurementDataTag>();
                    // Each tag in the result key is mapped back to the page's own tag object by
                    // category and tag symbol, so the stored measurement refers to the same
                    // objects the page displays.
                    foreach (var tag in it.Key.Tags)
                    {
                        var tagCat = data.TagCategories.FirstOrDefault(x => x.Symbol == tag.Key);
                        if (tagCat is not null)
                        {
                            tags[tagCat.Symbol] = tagCat.Tags.FirstOrDefault(x => x.Symbol == tag.Value)!;
                        }

                    }

                    var md = new MeasurementData
                    {
                        FixDt = m.Timestamp,
                        Value = m.Value.Value,
                        PhysType = data.PhysTypes.FirstOrDefault(x => it.Key.PhysType == x.Symbol),
                        Tags = tags,
                        Status = m.Value.Status
                    };
                    data.Store.Add(md);
                }
            }
        }
    }

    /// <summary>
    /// Returns the page's From and To widened on each side by twice the absolute device time offset
    /// plus one minute. Example: an offset of 180 becomes 360, so 10:00 to 12:00 becomes 03:59 to
    /// 18:01.
    /// </summary>
    internal static async Task<(DateTime from, DateTime to)> AdjustReadIntervalWithDeviceTimeOffset(MeasurementPageData data, IDeviceSession session)
    {
        var from = data.From ?? DateTime.UtcNow;
        var to = data.To ?? DateTime.UtcNow;

        int timeOffsetMinutes = 0;
        // If the state read throws or does not parse as an integer, the offset stays 0 and the
        // interval is widened by the one-minute margins only.
        try
        {
            _ = int.TryParse(
                await session.ReadState("ST_DEVICE_TIME_OFFSET"),
                out timeOffsetMinutes);
        }
        catch (Exception)
        {
        }

        //Для СПОДЕС дополнительно расширяем интервал за счет сезонного смещения: 1 час зимой превращается в 2 летом
        //При чтении интервал будет преобразован с учетом смещения устройства
        timeOffsetMinutes = Math.Abs(2 * timeOffsetMinutes);
        from = ToDeviceUTCTimeOffset(data.From, -timeOffsetMinutes).AddMinutes(-1);
        to = ToDeviceUTCTimeOffset(data.To, +timeOffsetMinutes).AddMinutes(1);
        return (from: from, to: to);
    }

    /// <summary>
    /// Keeps the wall-clock fields of the value down to seconds, marks them as UTC without
    /// converting, and shifts them by the given minutes. A null value is replaced by the local
    /// current time.
    /// </summary>
    private static DateTime ToDeviceUTCTimeOffset(DateTime? dateTime, int timeOffsetMinutes)
    {
        var date = dateTime ?? DateTime.Now;
        date = new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second, DateTimeKind.Utc);
        date = date.AddMinutes(timeOffsetMinutes);
        return date;
    }

    /// <summary>
    /// Time and None both map to the normal period; current values, minutes (profiles), days and
    /// months map to the periods the DLMS device reads them by; an unlisted kind throws.
    /// </summary>
    public static PeriodType TimePeriodKindToHesPeriodValue(MeasurementDateTimePeriodKind periodKind)
    {
        return periodKind switch
        {
            MeasurementDateTimePeriodKind.None => PeriodType.Normal,
            MeasurementDateTimePeriodKind.Current => PeriodType.Instant,
            MeasurementDateTimePeriodKind.Minutes => PeriodType.Minutes,
            MeasurementDateTimePeriodKind.Months => PeriodType.Month,
            MeasurementDateTimePeriodKind.DayOfMonth => PeriodType.DailyFirstDayOfMonth,
            MeasurementDateTimePeriodKind.DayOfWeek => PeriodType.DailyFirstDayOfWeek,
            MeasurementDateTimePeriodKind.HourOfDay => PeriodType.DailyFirstHourOfDay,
            MeasurementDateTimePeriodKind.MinuteOfHour => PeriodType.DailyFirstMinuteOfHour,
            MeasurementDateTimePeriodKind.MonthOfYear => PeriodType.MonthlyFirstMonthOfYear,
            MeasurementDateTimePeriodKind.QuaterOfDay => PeriodType.DailyFirstQuaterOfDay,
            MeasurementDateTimePeriodKind.Time => PeriodType.Normal,
            MeasurementDateTimePeriodKind.WeakOfMonth => PeriodType.MonthlyFirstWeekOfMonth,
            MeasurementDateTimePeriodKind.Days => PeriodType.Days,
            _ => throw new NotImplementedException()
        };
    }

    /// <summary>
    /// Builds one descriptor per selected physical type with an empty tag set, so unlike the tariff
    /// variant it needs no tag selection.
    /// </summary>
    public static async Task ReadMeasurementWithoutTariffs(MeasurementPageData data, IDeviceSession session, CancellationToken cancellationToken)
    {
        var descriptors = data.PhysTypes
            .Where(x => x.Selected)
            .Select(x =>
            {
                var phisType = x.Symbol;
                var tagsDictionary = new Dictionary<string, string>();
                // Period kind and value come from the page, so every descriptor in one request
                // shares them; a null period value stays null, otherwise it is cast to uint.
                var timePeriodKind = TimePeriodKindToHesPeriodValue(data.TimePeriodKind);
                uint? dateTimePeriodValue = data.DateTimePeriodValue is null
                    ? null
                    : (uint)data.DateTimePeriodValue;
                return new MeasurementDescriptor(
                        data.DataType,
                        phisType,
                        tagsDictionary,
                        timePeriodKind,
                        dateTimePeriodValue);
            })
            .ToList();

        if (descriptors.Count > 0)
        {
            var (from, to) = await AdjustReadIntervalWithDeviceTimeOffset(data, session);
            var request = await session.ReadMeasurements(
                descriptors,
                from,
                to,
                cancellationToken);
            // Store is cleared only once the read has returned, and only when at least one
            // descriptor was built.
            data.Store.Clear();
            foreach (var it in request)
            {
                foreach (var x in it.Value.ToArray())
                {
                    var m = x;
                    var md = new MeasurementData
                    {
                        FixDt = m.Timestamp,
                        Value = m.Value.Value,
                        PhysType = data.PhysTypes.FirstOrDefault(x => it.Key.PhysType == x.Symbol),
                        Tags = new Dictionary<string, MeasurementDataTag>(),
                        Status = m.Value.Status
                    };
                    data.Store.Add(md);
                }
            }
        }
    }

    /// <summary>
    /// Replaces the whole schedule Store with the saved one instead of merging it; a missing key,
    /// null JSON or a parse error leaves data untouched.
    /// </summary>
    public static void LoadData(string dataKey, TariffSchedulerPageData data, IKeyValueStore store)
    {
        var serialized = store.Load(dataKey);
        if (serialized == null)
        {
            return;
        }
        try
        {
            var storedData = JsonSerializer.Deserialize<TariffSchedulerPageData>(serialized);
            if (storedData == null)
            {
                return;
            }
            data.Store = storedData.Store;
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Returns false when the state read yields null or the JSON deserializes to null; exceptions
    /// from the read or from parsing reach the caller.
    /// </summary>
    public async static Task<bool> ReadTariffScheduler(TariffSchedulerPageData data, IDeviceSession session, string stateSymbol, CancellationToken cancellation)
    {
        TariffsScheduleExtendedDTO? tariffScheduler;
        try
        {
            var read = await session.ReadState(stateSymbol, cancellation);
            if (read == null)
            {
                return false;
            }
            tariffScheduler = JsonSerializer.Deserialize<TariffsScheduleExtendedDTO>(read);
        }
        catch
        {
            throw ;
        }

        if (tariffScheduler == null)
        {
            return false;
        }

        var dayProfilesData = new System.Collections.ObjectModel.ObservableCollection<DayProfilesData>();
        var seasonProfilesData = new System.Collections.ObjectModel.ObservableCollection<SeasonProfilesData>();
        var weekProfilesData = new System.Collections.ObjectModel.ObservableCollection<WeekProfilesData>();

        // The activation time is set before the collections are built, while the three collections
        // are replaced only after all of them are built.
        data.Store.DataActivate = tariffScheduler.ActivationTime;
        foreach (var dayProfile in tariffScheduler.TariffsDaysProfiles)
        {
            // The day id is narrowed to byte, and ToDictionary throws if two time-of-use entries
            // share a start time; the tariff is stored as its enum name text for the page.
            var dpd = new DayProfilesData
            {
                DayId = (byte)dayProfile.DayId,
                DayProfiles = dayProfile.TariffsTimeOfUses.ToDictionary(
                    d => d.StartTime,
                    d => d.Tariff.ToString())
            };
            dayProfilesData.Add(dpd);
        }

        // Week profiles copy their graphics into a new dictionary keyed as in the DTO.
        foreach (var weekProfile in tariffScheduler.TariffsWeekProfiles)
        {
            var wpd = new WeekProfilesData
            {
                Name = weekProfile.Name,
                WeekProfiles = weekProfile.TariffsWeekGraphics.ToDictionary(
                    d => d.Key,
                    d => d.Value)
            };
            weekProfilesData.Add(wpd);
        }
        foreach (var season in tariffScheduler.TariffsSeasons)
        {
            var spd = new SeasonProfilesData
            {
                Name = season.Name,
                StartDateTime = season.StartDT,
                WeekName = season.WeekName
            };
            seasonProfilesData.Add(spd);
        }

        data.Store.DayProfilesData = dayProfilesData;
        data.Store.SeasonProfilesData = seasonProfilesData;
        data.Store.WeekProfilesData = weekProfilesData;
        return true;
    }

    /// <summary>
    /// Rebuilds the schedule DTO from the page collections and writes it as JSON to the given
    /// device state, returning the session's result.
    /// </summary>
    public async static Task<bool> WriteTariffScheduler(TariffSchedulerPageData data, IDeviceSession session, string stateSymbol, CancellationToken cancellation)
    {
        var dayProfilesData = data.Store.DayProfilesData;
        var localActivationDateTime = data.Store.DataActivate;

        var dayProfiles = new List<TariffsDaysProfile>();
        foreach (var dayProfileData in dayProfilesData)
        {
            var tousList = new List<TariffsTimeOfUse>();
            foreach (var kvp in dayProfileData.DayProfiles)
            {
                // Tariff text that does not parse as a Tariff is dropped from the day profile
                // without error; numeric text is also accepted by Enum.TryParse.
                if (Enum.TryParse(kvp.Value, out Tariff tariff))
                {
                    tousList.Add(new TariffsTimeOfUse(kvp.Key, tariff));
                }
            }
            // The byte day id widens back to int, so ids read by ReadTariffScheduler round-trip
            // unchanged.
            dayProfiles.Add(new TariffsDaysProfile(
                (int)dayProfileData.DayId,
                tousList));
        }

        var weekProfiles = data.Store.WeekProfilesData.Select(s => new TariffsWeekProfile(s.Name, s.WeekProfiles)).ToList();
        var seasons = data.Store.SeasonProfilesData.Select(s => new TariffsSeason(s.Name, s.StartDateTime, s.WeekName)).ToList();

        var tariffScheduler = new TariffsScheduleExtendedDTO(
            localActivationDateTime,
            seasons,
            weekProfiles,
            dayProfiles);
        try
        {
            if (tariffScheduler != null)
            {
                return await session.WriteState(stateSymbol, JsonSerializer.Serialize(tariffScheduler), cancellation);
            }
        }
        catch
        {
            throw;
        }
        return false;
    }

    /// <summary>
    /// Invokes the operation named by stateSymbol and awaits its boolean result; a null task from
    /// Invoke counts as false.
    /// </summary>
    public async static Task<bool> ActivateTariffScheduler(TariffSchedulerPageData data, IDeviceSession session, string stateSymbol, CancellationToken cancellation)
    {
        try
        {
            var res = session.Invoke<Task<bool>>(stateSymbol);
            return res != null && await res;
        }
        catch
        {
            throw;
        }
    }
}
