/*
 * Converts activity calendar attribute values between Gurux DLMS objects and the tariff schedule
 * models. The reader side turns season, week and day profile tables into model lists and
 * serializes them as JSON, while names and the activation date are returned as plain strings. The
 * writer side builds a new GXDLMSActivityCalendar and fills only the passive attribute named by
 * the index, after validating week and day profiles. Names cross both directions as bytes through
 * the injected encoding.
 */
using Oblatia.Cloud.Primitives.Exchange.TariffSchedule;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Extensions;
using Gurux.DLMS;
using Gurux.DLMS.Enums;
using Gurux.DLMS.Objects;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsConverters.ActivityCalendar;
public class ActivityCalendarConverter(Encoding encoding) : IDlmsStateConverterReaderWriter
{
    /// <summary>
    /// Logical name given to every day profile action written, so each time switch calls this one
    /// script with the tariff as its selector.
    /// </summary>
    private const string CHANGE_TARIFF_SCRIPT_CODE = "0.0.10.0.100.255";
    private readonly Encoding _encoding = encoding;

    string IDlmsStateConverterReader.Parse(object input, int index, DataType dataType)
    {
        ArgumentNullException.ThrowIfNull(input, nameof(input));

        object result = null!;
        // The index is the attribute number: 2 and 6 are calendar names, 3–5 and 7–9 are the
        // season, week and day tables (mapped alike), 10 is the activation time.
        switch (index)
        {
            case 2:
            case 6:
                return input.ToString() ?? string.Empty;
            case 3:
            case 7:
                IEnumerable<GXDLMSSeasonProfile> seasonProfiles = (IEnumerable<GXDLMSSeasonProfile>)input;
                List<TariffsSeason> tariffsSeasons = [];

                foreach (GXDLMSSeasonProfile sp in seasonProfiles)
                {
                    // A skipped year becomes year 1 as a marker, e.g. a season starting every 1
                    // April reads as 0001-04-01; the writer turns year 1 back into the skip flag.
                    DateOnly date = sp.Start.Skip.HasFlag(DateTimeSkips.Year) ? new(1, sp.Start.Value.Month, sp.Start.Value.Day) : new(sp.Start.Value.Year, sp.Start.Value.Month, sp.Start.Value.Day);
                    tariffsSeasons.Add(new(_encoding.GetString(sp.Name), date, _encoding.GetString(sp.WeekName)));
                }
                result = tariffsSeasons;
                break;
            case 4:
            case 8:
                // Select is lazy, so the week profiles are converted only when the serializer
                // enumerates them below.
                result = ((IEnumerable<GXDLMSWeekProfile>)input).Select(ToTariffsWeekProfile);
                break;
            case 5:
            case 9:
                IEnumerable<GXDLMSDayProfile> dayProfiles = (IEnumerable<GXDLMSDayProfile>)input;
                // Only the script selector is kept, cast to Tariff; the script's logical name is
                // not carried into the model.
                result = dayProfiles.Select(dp => new TariffsDaysProfile(dp.DayId, dp.DaySchedules.Select(ds => new TariffsTimeOfUse(ds.StartTime.Value.TimeOfDay, (Tariff)ds.ScriptSelector))));
                break;
            case 10:
                // Only the date part is returned, formatted by DateOnly.ToString rather than as
                // JSON.
                return ((GXDateTime)input).Value.ToDateOnly().ToString();
            default: throw new ArgumentOutOfRangeException(nameof(index));
        }
        // Reached only by the table cases, which set result before breaking.
        return JsonSerializer.Serialize(result);
    }

    object IDlmsStateConverterWriter.Parse(object input, int index, DataType dataType, Runtime rintime)
    {
        ArgumentNullException.ThrowIfNull(input, nameof(input));

        // Only the property for the given index is set; the rest keep their defaults.
        GXDLMSActivityCalendar result = new();
        switch (index)
        {
            // Only passive attributes are accepted, so indexes 2–5 reach the default branch and
            // throw.
            case 6:
                result.CalendarNamePassive = input.ToString() ?? string.Empty;
                break;
            case 7:
                IEnumerable<TariffsSeason> seasonProfiles = (IEnumerable<TariffsSeason>)input;
                List<GXDLMSSeasonProfile> tariffSeasons = [];

                foreach(TariffsSeason s in seasonProfiles)
                {
                    // Hour to milliseconds are marked as skipped, so the device sees only a start
                    // date.
                    GXDateTime dateTime = new(s.StartDT.ToDateTime(TimeOnly.MinValue))
                    {
                        Skip = DateTimeSkips.Hour | DateTimeSkips.Minute | DateTimeSkips.Second | DateTimeSkips.Ms
                    };

                    if (s.StartDT.Year == 1)
                    {
                        dateTime.Skip |= DateTimeSkips.Year;
                    }

                    tariffSeasons.Add(new(_encoding.GetBytes(s.Name), dateTime, _encoding.GetBytes(s.WeekName)));
                }
                result.SeasonProfilePassive = tariffSeasons.ToArray();
                break;
            case 8:
                IEnumerable<TariffsWeekProfile> weekProfiles = (IEnumerable<TariffsWeekProfile>)input;
                // Validation runs first because ToDlmsWeekProfile reads every weekday from the
                // dictionary and would fail on a missing key.
                Validate(weekProfiles);
                result.WeekProfileTablePassive = weekProfiles.Select(ToDlmsWeekProfile).ToArray();
                break;
            case 9:
                IEnumerable<TariffsDaysProfile> dayProfiles = (IEnumerable<TariffsDaysProfile>)input;
                Validate(dayProfiles);
                // Each time-of-use becomes an action at its start time, calling the fixed script
                // with the tariff cast to ushort as selector.
                result.DayProfileTablePassive = dayProfiles.Select(dp => new GXDLMSDayProfile(dp.DayId, dp.TariffsTimeOfUses.Select(ttou => new GXDLMSDayProfileAction(new GXTime(ttou.StartTime.Hours, ttou.StartTime.Minutes, ttou.StartTime.Seconds, ttou.StartTime.Milliseconds), CHANGE_TARIFF_SCRIPT_CODE, (ushort)ttou.Tariff)).ToArray())).ToArray();
                break;
            case 10:
                DateOnly date = (DateOnly)input;
                // Activation is set to midnight of the given date.
                result.Time = new(date.ToDateTime(TimeOnly.MinValue));
                break;
            default: throw new ArgumentOutOfRangeException(nameof(index));
        }
        return result;
    }

    /// <summary>
    /// Rejects an empty table, any day id of zero or below, and any day with no time switches.
    /// </summary>
    private void Validate(IEnumerable<TariffsDaysProfile> dayProfiles)
    {
        if (!dayProfiles.Any()) { throw new UnsupportedDataException("Empty day profiles"); }

        foreach (TariffsDaysProfile dp in dayProfiles)
        {
            if(dp.DayId <= 0) { throw new UnsupportedDataException($"Invalid day id {dp.DayId}"); }

            if (!dp.TariffsTimeOfUses.Any()) { throw new UnsupportedDataException($"Empty time switches day id: {dp.DayId}"); }
        }
    }

    private void Validate(IEnumerable<TariffsWeekProfile> weekProfiles)
    {
        if (!weekProfiles.Any()) { throw new UnsupportedDataException("Empty week profiles"); }

        // Holds the seven defined DayOfWeek values, Sunday through Saturday.
        DayOfWeek[] daysOfWeek = Enum.GetValues<DayOfWeek>();
        foreach (TariffsWeekProfile wp in weekProfiles)
        {
            HashSet<DayOfWeek> keys = [];

            foreach (KeyValuePair<DayOfWeek, int> dw in wp.TariffsWeekGraphics)
            {
                // Catches cast values outside the enum, such as (DayOfWeek)7.
                if (!daysOfWeek.Contains(dw.Key)) { throw new UnsupportedDataException($"Invalid day of week: {dw.Key}"); }
                keys.Add(dw.Key);
            }

            // Keys are known valid and dictionary keys are unique, so a count of seven means every
            // day is mapped; a profile with only Monday–Friday reports "Missing day of weeks
            // [Sunday, Saturday]".
            if(keys.Count != daysOfWeek.Length)
            {
                var diff = string.Join(", ", daysOfWeek.Except(keys));
                throw new UnsupportedDataException($"Missing day of weeks [{diff}]");

            }
        }
    }

    /// <summary>
    /// Maps each weekday to the day profile id the DLMS week profile assigns it.
    /// </summary>
    private TariffsWeekProfile ToTariffsWeekProfile(GXDLMSWeekProfile wp) => new (_encoding.GetString(wp.Name), new Dictionary<DayOfWeek, int>()
    {
        {DayOfWeek.Sunday, wp.Sunday },
        {DayOfWeek.Monday, wp.Monday },
        {DayOfWeek.Tuesday, wp.Tuesday },
        {DayOfWeek.Wednesday, wp.Wednesday },
        {DayOfWeek.Thursday, wp.Thursday },
        {DayOfWeek.Friday, wp.Friday },
        {DayOfWeek.Saturday, wp.Saturday },
    });

    /// <summary>
    /// The Gurux constructor takes days from Monday to Sunday, so values are read by key in that
    /// order whatever the dictionary order.
    /// </summary>
    private GXDLMSWeekProfile ToDlmsWeekProfile(TariffsWeekProfile wp) => new (
        _encoding.GetBytes(wp.Name),
        wp.TariffsWeekGraphics[DayOfWeek.Monday],
        wp.TariffsWeekGraphics[DayOfWeek.Tuesday],
        wp.TariffsWeekGraphics[DayOfWeek.Wednesday],
        wp.TariffsWeekGraphics[DayOfWeek.Thursday],
        wp.TariffsWeekGraphics[DayOfWeek.Friday],
        wp.TariffsWeekGraphics[DayOfWeek.Saturday],
        wp.TariffsWeekGraphics[DayOfWeek.Sunday]
    );
}
