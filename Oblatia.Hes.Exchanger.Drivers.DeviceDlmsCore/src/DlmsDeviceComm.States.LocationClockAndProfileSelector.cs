/*
 * Reads a device's location, clock and time-zone states and turns them into typed values, and
 * holds helpers for profile selectors and event filters. The location is read as an NMEA GGA
 * sentence and returned as a DTO with formatted, hemisphere-labelled coordinates. The clock comes
 * from a DLMS read. The time-zone offset is read as text and clamped to zero when out of range.
 * Every failure to interpret a read value is logged through `_runtime` with a localized message,
 * and the location and clock readers then throw `UnsupportedDataException`.
 */
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Cloud.Primitives.Exchange.RegisterMonitor;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Iot.Device.Nmea0183;
using Iot.Device.Nmea0183.Sentences;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore;

public partial class DlmsDeviceComm : Core.Abstractions.Device, DeviceDlmsCore.Abstracts.IDlmsDevice
{
    private async Task<LocationControlDTO> ReadLocationState(CancellationToken ct = default)
    {
        var stateCode = "ST_LOCATION_CONTROL";
        var stateRes = await ReadStateLocal(stateCode, ct);

        var stateResSourse = string.Empty;

        try
        {
            // Trailing CR/LF is stripped so the sentence parser sees only the sentence text.
            stateRes = stateRes?.TrimEnd('\r', '\n');

            if (stateRes != null && !string.IsNullOrWhiteSpace(stateRes))
            {
                var sentence = TalkerSentence.FromSentenceString(stateRes, out var error);

                if (sentence != null && error == NmeaError.None)
                {
                    var gpsData = new GlobalPositioningSystemFixData(sentence, DateTimeOffset.UtcNow);

                    // Only GGA fix sentences are accepted; any other sentence id falls through to
                    // the error path below.
                    if (gpsData.SentenceId == new SentenceId("GGA"))
                    {
                        // The talker id must match a `Nmea0183Source` member by name, or the
                        // sentence is rejected.
                        if (Enum.TryParse<Nmea0183Source>(sentence.TalkerId.ToString(), out var nmea0183Source))
                        {
                            // This is the only successful exit; every other path, including caught
                            // exceptions, ends in the log-and-throw at the end of the method.
                            return new LocationControlDTO(
                                nmea0183Source,
                                gpsData.Valid ? LocationDataStatus.Valid : LocationDataStatus.Invalid,
                                GetSignedCoordinates(gpsData.LatitudeDegrees, Properties.Resources.LocationLatitudeNorth, Properties.Resources.LocationLatitudeSouth),
                                GetSignedCoordinates(gpsData.LongitudeDegrees, Properties.Resources.LocationLongitudeEast, Properties.Resources.LocationLongitudeWest),
                                !gpsData.GeoidAltitude.HasValue ? string.Empty : $"{gpsData.GeoidAltitude} {GetLocalizedString(Properties.Resources.LocationAltitudeUnit)}",
                                gpsData.Age);
                        }
                        else
                        {
                            stateResSourse = sentence.TalkerId.ToString();
                        }
                    }
                    else
                    {
                        stateResSourse = gpsData.SentenceId.ToString();
                    }
                }
                else
                {
                    stateResSourse = string.Format(GetLocalizedString("Log_ReadedValueProcessError"));
                }
            }
        }
        catch (Exception ex)
        {
            stateResSourse = string.Format(GetLocalizedString("Log_ReadedValueProcessError"), stateRes, ex.Message);

            // The exception is passed to the runtime, but the method still goes on to log and
            // throw `UnsupportedDataException`.
            _runtime.HandleException(ex);
        }

        stateResSourse = string.Format(GetLocalizedString("Log_UnknownValueReceived"), stateCode, stateRes);

        _runtime.LogError(stateResSourse);

        throw new Core.Exceptions.UnsupportedDataException(stateResSourse);
    }


    private async Task<DateTimeOffset> ReadCurrentDeviceClock(CancellationToken cancellationToken)
    {
        var deviceTimeRaw = await ReadStateDlms("ST_DEVICE_TIME", cancellationToken);

        // Any result other than a `GXDateTime`, including null, is rejected; null is shown as an
        // empty string in the message.
        if (deviceTimeRaw is not Gurux.DLMS.GXDateTime deviceTime)
        {
            var message = string.Format(GetLocalizedString("Log_UnknownValueReceived"), "ST_DEVICE_TIME", deviceTimeRaw ?? "");
            _runtime.LogError(message);
            throw new Core.Exceptions.UnsupportedDataException(message);
        }

        return deviceTime.Value;
    }

    private async Task<long> ReadDeviceTimeZone(CancellationToken cancellationToken)
    {
        var timeZome = await ReadState("ST_DEVICE_TIME_OFFSET", cancellationToken);

        return GetTimeOffset(timeZome);
    }

    /// <summary>
    /// Returns minutes with the sign flipped, so "120" gives -120 and "-300" gives 300. Unparsable
    /// text and values past the limit both give 0, the same as a zero offset.
    /// </summary>
    private long GetTimeOffset(string timeZomeRes)
    {
        if (!long.TryParse(timeZomeRes, out var timeZomeRawN))
        {
            return 0;
        }

        if (Math.Abs(timeZomeRawN) > TimeOffsetMinuteLimite /*14 hours*/)
        {
            return 0;
        }

        return -1 * timeZomeRawN;
    }

    /// <summary>
    /// Keeps the wall-clock time and attaches an offset of -timeZone minutes; for example, timeZone
    /// -120 (from raw "120") gives UTC+02:00.
    /// </summary>
    private DateTimeOffset ConvertDateTimeOffsetUsingOffset(DateTimeOffset dateTime, long timeZone)
    {
        return new DateTimeOffset(dateTime.DateTime, TimeSpan.FromMinutes(-timeZone));
    }

    internal static string GetProfileSelectorAdditionalInfoToString(Dictionary<string, string> dict)
    {
        // Yields, for example, {a:1, b:2} → "a,1;b,2"; an empty dictionary gives an empty string.
        return string.Join(";", dict.Select(s => s.Key + "," + s.Value));
    }

    /// <summary>
    /// The selector type tells which fields are meaningful; unused fields hold -1 or
    /// `DateTime.MinValue`.
    /// </summary>
    internal record ProfileSelector
    {
        internal ProfileSelectorType SelectorType { get; }
        internal DateTime DtStart { get; }
        internal DateTime DtEnd { get; }
        internal int Index { get; }

        internal ProfileSelector()
        {
            SelectorType = ProfileSelectorType.All;
            Index = -1;
            DtStart = DtEnd = DateTime.MinValue;
        }

        internal ProfileSelector(DateTime dtStart, DateTime dtEnd)
        {
            SelectorType = ProfileSelectorType.ByPeriod;
            Index = -1;

            DtStart = dtStart;
            DtEnd = dtEnd;
        }

        internal ProfileSelector(int index)
        {
            SelectorType = ProfileSelectorType.ByIndex;
            Index = index;

            DtStart = DtEnd = DateTime.MinValue;
        }
    }

    private List<MonitorEvent>? ReadMonitorEventFilter(byte val)
    {
        // The byte is parsed through its decimal text. Each name in the comma-separated text of
        // the parsed value is then mapped to the `MonitorEvent` member of the same name.
        if (Enum.TryParse<STO.MonitorEventInternal>(val.ToString(), out var monitorEvents))
        {
            return monitorEvents.ToString()
                .Split(",")
                .Select(s => Enum.Parse<MonitorEvent>(s))
                .ToList();
        }

        // On failure the value is logged and null is returned, so callers must handle a missing
        // filter.
        _runtime.LogError(string.Format(GetLocalizedString("Log_UnknownValueReceived"), "ST_EVENTS_FILTER", val));
        return null;
    }

    private string GetSignedCoordinates(double? degrees, string positiveValue, string negativeValue)
    {
        string cardinalDirection = string.Empty;

        // A missing coordinate becomes an empty string rather than an error.
        if (!degrees.HasValue)
        {
            return cardinalDirection;
        }

        // The magnitude is split, so -27.5 gives 27 degrees and 30 minutes, and the
        // hemisphere word added after them carries the sign.
        double totalDegrees = Math.Truncate(Math.Abs(degrees.Value));
        double minutes = Math.Round(((Math.Abs(degrees.Value) - totalDegrees) * 60), 4);

        // Zero is not greater than zero, so it takes the negative word; 12.25 gives "12°15' "
        // followed by the localized positive word.
        cardinalDirection = $"{totalDegrees}°{minutes}' " + (degrees > 0 ? GetLocalizedString(positiveValue) : GetLocalizedString(negativeValue));

        return cardinalDirection;
    }
}
