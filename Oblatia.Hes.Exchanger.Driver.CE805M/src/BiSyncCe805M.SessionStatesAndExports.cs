using System.Globalization;
using System.Net;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Core.Model;
using Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver;
using Oblatia.Hes.Exchanger.Drivers.BiSync;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Exceptions;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.AccountingGroups;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Commands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.CommChannels;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Configuration;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.DirectAccessControll;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GeneralCommands.CEAC_R_CIPS_STATE;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS.CEAC_R_SIGNAL_QUALITY_STAT;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS.CMD_R_GSMGPRS_ST.BalanceResponse;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS.CMD_R_GSMGPRS_ST.CellSignalQuality;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS.CMD_R_GSMGPRS_ST.GpsStatus;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS.CMD_R_GSMGPRS_ST.GpsStatusV4_11;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS.CMD_R_GSMGPRS_ST.NetworkRegistrationStatus;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log.OnOff;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Meters;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Passwords;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.ProfTimePeriod;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Registers.TcpServerParams;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Relay;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Tasks;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands.CMD_R_USPD_LOG_;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_ACC_GRPS_PARAMETERS;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_COLLECTED_LOGS;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_CSD_PARS;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_GSM_GPRS_PARAMETERS;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_MWDI_PARS47;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_MWDI_PASS_GR;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_TASKS_GR;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.DirectAccess;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_CSD_SIMNUM_CFG;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GPRS_APN;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GSMMODULE_WORKMODE;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_PROF_TIME_PERIOD;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers.GroupingReadWrite;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers.GroupingReadWrite8b;
using Oblatia.Cloud.Primitives.Common.Enums;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Driver.CE805M.UspdProtocol.UspdLayer.Helper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Date_Time;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.ReadData;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.ReadDataV2_2;

namespace Oblatia.Hes.Exchanger.Driver.CE805M
{
    /// <summary>
    /// The session, states, journals and exported commands of the CE805M: a BiSync protocol
    /// (PROTO_BISYNC) gives the user and password, the channel comes from the channel library, and
    /// Ce805MDeviceDrive talks to the unit.
    /// </summary>
    public partial class BiSyncCe805M
    {
        /// <summary>
        /// Records asked for per journal request; the offset of a record is one byte.
        /// </summary>
        private const byte JournalPageSize = 16;

        /// <summary>
        /// Enums are written and read by name in the direct-access state and control JSON; numbers
        /// are still accepted on reading.
        /// </summary>
        private static readonly JsonSerializerOptions StateJson = new() { Converters = { new JsonStringEnumConverter() } };

        /// <summary>
        /// Builds protocol, channel and driver without opening the channel; StartSession opens it.
        /// Running it again replaces all three.
        /// </summary>
        public override Task Init(DeviceConfiguration deviceConfiguration, LibraryStoreBase<IProtocolLibrary> protocols,
            LibraryStoreBase<IChannelLibrary> channels)
        {
            Id = deviceConfiguration.DeviceId;
            DeviceType = "CE805M";
            // A protocol that is not a BiSyncProtocol throws before any channel is created.
            _protocol = protocols[deviceConfiguration.ProtocolSymbol].GetProtocolFactory()
                .CreateProtocol(deviceConfiguration.ProtocolConfig) as BiSyncProtocol
                ?? throw new UnsupportedDataException($"CE805M speaks BiSync, not {deviceConfiguration.ProtocolSymbol}", false);
            _channel = channels[deviceConfiguration.ChannelSymbol].GetChannelFactory().CreateChannel(deviceConfiguration.ChannelConfig);
            var settings = _protocol.Settings;
            // User name and password come from the protocol settings, not the channel.
            _device = new Ce805MDeviceDrive(_channel, settings.UserName, settings.Password, settings);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Logs in and returns the unit's firmware version as "major.minor" (e.g. "4.17"), which
        /// names the device version of the UI library.
        /// </summary>
        public override async Task<string?> TryDetectMap(DeviceConfiguration deviceConfiguration, LibraryStoreBase<IProtocolLibrary> protocols,
            LibraryStoreBase<IChannelLibrary> channels, CancellationToken cancellationToken = default)
        {
            // Detection reruns Init, so the protocol, channel and driver are replaced by ones for
            // this configuration.
            await Init(deviceConfiguration, protocols, channels);
            // A channel that does not open gives null; a refused login throws.
            if (!await StartSession(cancellationToken))
                return null;
            var version = await _interceptor.ExecuteAsync(() => _device.ReadVersionAsync(cancellationToken), nameof(TryDetectMap));
            // The first dotted number in the text, e.g. "v4.17b" gives "4.17" and so does
            // "4.17.3"; text without one gives null.
            var match = Regex.Match(version, @"\d+\.\d+");
            return match.Success ? match.Value : null;
        }

        /// <summary>
        /// Opens the channel and logs in. A channel that does not open is false; a refused login
        /// closes the channel and throws.
        /// </summary>
        public override async Task<bool> StartSession(CancellationToken cancellationToken = default)
        {
            // An open channel is used as it is; Open is called only for a closed one.
            if (!_channel.IsOpen && !_channel.Open(cancellationToken))
                return false;
            try
            {
                await _interceptor.ExecuteAsync(() => _device.OpenSessionAsync(cancellationToken), nameof(StartSession));
                return true;
            }
            catch
            {
                // Closing before rethrowing lets the next StartSession open the channel anew.
                _channel.Close();
                throw;
            }
        }

        /// <summary>
        /// Logs out and closes the channel; the channel is closed also when the logout fails.
        /// </summary>
        public override async Task CompleteSession()
        {
            // Without a driver (Init not run) or an open channel there is nothing to close.
            if (_device == null || !_channel.IsOpen)
                return;
            try
            {
                await _device.CloseSessionAndChannelAsync();
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                Runtime.LogWarning(ex.Message);
                _channel.Close();
            }
        }

        /// <summary>
        /// States: ST_DEVICE_TIME_LOCAL, ST_LAST_CONFIGURED_METER (meters configured), ST_PROF_TIME_PERIOD
        /// (JSON), CEAC_R_DIRECT_ACCESS_STATE (JSON) and the information of the unit: ST_DEVICE_TYPE,
        /// ST_DEVICE_NAME, ST_SERIAL_NUMBER, ST_FIRMWARE, ST_FIRMWARE_BUILD, ST_APPLICATION_BUILD.
        /// </summary>
        public override Task<string?> ReadState(string stateName, CancellationToken cancellationToken = default) =>
            _interceptor.ExecuteAsync<string?>(async () => stateName switch
            {
                "ST_DEVICE_TIME_LOCAL" => (await _device.ReadTimeAsync(cancellationToken)).TimeLocal.ToString(),
                "ST_LAST_CONFIGURED_METER" => (await _device.ReadSCICountAsync(cancellationToken)).ToString(CultureInfo.InvariantCulture),
                "ST_PROF_TIME_PERIOD" => JsonSerializer.Serialize(await _device.ReadProfTimePeriod(cancellationToken)),
                "CEAC_R_DIRECT_ACCESS_STATE" => JsonSerializer.Serialize(await _device.CheckDirectAccessState(cancellationToken), StateJson),
                "ST_DEVICE_TYPE" => Text(await _device.GetDeviceType(cancellationToken)),
                "ST_DEVICE_NAME" => Text(await _device.GetDeviceName(cancellationToken)),
                "ST_SERIAL_NUMBER" => Text(await _device.GetSerialNumber(cancellationToken)),
                "ST_FIRMWARE" => Text(await _device.ReadVersionAsync(cancellationToken)),
                "ST_FIRMWARE_BUILD" => Text(await _device.ReadDateBuildVersionAsync(cancellationToken)),
                "ST_APPLICATION_BUILD" => Text(await _device.ReadDateBuildApplVersionAsync(cancellationToken)),
                _ => throw new UnsupportedDataException($"CE805M has no state {stateName}")
            }, stateName);

        /// <summary>
        /// States written: ST_PROF_TIME_PERIOD (JSON of the four periods) and CEAC_DIRECT_ACCESS_CONTROL
        /// (JSON of a DirectAccessControl).
        /// </summary>
        public override Task<bool> WriteState(string name, object value, CancellationToken cancellationToken = default)
        {
            // A null value becomes empty text, which is not JSON, so both states then throw.
            var text = Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty;
            return _interceptor.ExecuteAsync(async () =>
            {
                switch (name)
                {
                    case "ST_PROF_TIME_PERIOD":
                        // JSON null throws; all four keys are needed, or the lookup throws before
                        // anything is written.
                        var periods = JsonSerializer.Deserialize<Dictionary<string, ProfTimePeriodRow>>(text)
                            ?? throw new ArgumentException($"{name}: no periods");
                        await _device.WriteProfTimePeriod(new REG_PROF_TIME_PERIOD_FORMAT2_WRITE(periods["CurrentValue"],
                            periods["CommercialProfile"], periods["CircuitParameters"], periods["TechnicalProfile"]), cancellationToken);
                        return true;
                    case "CEAC_DIRECT_ACCESS_CONTROL":
                        var control = JsonSerializer.Deserialize<DirectAccessControl>(text, StateJson)
                            ?? throw new ArgumentException($"{name}: no command");
                        await _device.DirectAccessControl(control, cancellationToken);
                        return true;
                    default:
                        throw new UnsupportedDataException($"CE805M has no writable state {name}");
                }
            }, name);
        }

        /// <summary>
        /// A journal of the unit by its page name (e.g. OLP_ACCESS, OLP_ON_OFF): its records from
        /// dtStart to dtEnd, with each record's own fields as the event's parameters (an on/off
        /// record's as OnOffParameters gives them).
        /// </summary>
        public override async Task<TimestampSequence<Event>> ReadEvents(string eventType, DateTime dtStart, DateTime dtEnd,
            CancellationToken cancellationToken = default)
        {
            // Enum.TryParse also takes numbers, so IsDefined rejects one no member has, e.g.
            // "999"; names are case-sensitive.
            if (!Enum.TryParse<LogPage>(eventType, out var page) || !Enum.IsDefined(page))
                throw new UnsupportedDataException($"CE805M has no journal {eventType}");
            var result = new TimestampSequence<Event>();
            // Offsets 0, 16, ... 240: at most 16 pages and 256 records, since the offset is one
            // byte.
            for (var offset = 0; offset <= byte.MaxValue; offset += JournalPageSize)
            {
                // The cast is exact, since offsets stop at 240.
                var format = new USPD_LOG_RequestFormat2(page, (byte)offset, JournalPageSize);
                // Each page is its own call; a failing page throws and the records read so far are
                // lost.
                var answer = await _interceptor.ExecuteAsync(() => _device.GetUSPDLog(format, cancellationToken), nameof(ReadEvents));
                var records = answer.LogRecords.ToList();
                // Records dated outside dtStart to dtEnd, both included, are skipped but paging
                // goes on. Records other than on/off give each public property not declared on
                // LogRecord by name, as invariant text; a PhysicalInterface gives its GetCE805M
                // value, null gives empty text.
                foreach (var record in records.Where(x => x.FixDt >= dtStart && x.FixDt <= dtEnd))
                    result.Add(new TimestampData<Event>(record.FixDt, new Event
                    {
                        EventTypeSymbol = eventType,
                        FixDt = record.FixDt,
                        EventParameters = record is OLP_ON_OFF_ANSWER onOff ? OnOffParameters(onOff) : record.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                            .Where(x => x.DeclaringType != typeof(LogRecord))
                            .ToDictionary(x => x.Name, x => Convert.ToString(x.GetValue(record) is PhysicalInterface i ? i.GetCE805M : x.GetValue(record), CultureInfo.InvariantCulture) ?? string.Empty)
                    }));
                // A short page is the last; after a full page at 240 the offset limit ends the
                // loop.
                if (records.Count < JournalPageSize)
                    break;
            }
            return result;
        }

        /// <summary>
        /// A whole journal of the unit (what the program reads when no interval is chosen).
        /// </summary>
        public override Task<TimestampSequence<Event>> ReadEvents(string eventType, CancellationToken cancellationToken = default) =>
            ReadEvents(eventType, DateTime.SpecifyKind(DateTime.MinValue, DateTimeKind.Utc), DateTime.SpecifyKind(DateTime.MaxValue, DateTimeKind.Utc), cancellationToken);

        /// <summary>
        /// Values of the unit's archives (CMD_CE_READ). The descriptor's data type and period name
        /// the archive: DT_CURRENT the current values, DT_INTEGRAL by days or months the values at
        /// the end of day or month, DT_INTERVAL the commercial profile, DT_PARAMETERS the network
        /// parameters; its meter's place (TAG_CAT_MDI) and phys type the accounting channel (place *
        /// 64 + phys type, e.g. place 2, PHT_WAE: 129); its tariff (TAG_CAT_TARIFF, T0 the sum) the
        /// tariff. One read of format 12 asks the fixation times (an end of day or month is stamped
        /// at the next midnight of the unit's time zone) of the days or months after dtStart's up to
        /// dtEnd's (their dates in the unit's zone) or of a profile within them; the current values
        /// have one time of no date. The values come stamped in this computer's time, the time in
        /// which the data pages read their From and To.
        /// </summary>
        public override Task<TimestampSequence<Measurement>> ReadMeasurements(MeasurementDescriptor measurementDescriptor,
            DateTime dtStart, DateTime dtEnd, CancellationToken cancellationToken = default)
        {
            // These lookups run before the interceptor and outside any task, so a bad descriptor
            // throws at the call itself. DT_INTEGRAL needs a period of days or month.
            var dataType = (measurementDescriptor.DataType, measurementDescriptor.Period) switch
            {
                ("DT_CURRENT", _) => DataType.CurrentValues,
                ("DT_INTEGRAL", PeriodType.Days) => DataType.CumulativeEndOfDay,
                ("DT_INTEGRAL", PeriodType.Month) => DataType.CumulativeEndOfMonth,
                ("DT_INTERVAL", _) => DataType.CommercialProfile,
                ("DT_PARAMETERS", _) => DataType.NetworkParameters,
                _ => throw new UnsupportedDataException($"CE805M has no archive {measurementDescriptor}")
            };
            // The tariff tag's first character is dropped and the rest is its number, e.g. "T2"
            // gives 2; no tag gives the sum.
            var tariff = measurementDescriptor.Tags.TryGetValue("TAG_CAT_TARIFF", out var zone) ? (Tariffs)byte.Parse(zone[1..]) : Tariffs.Sum;
            // E.g. place 2 and a phys type of value 1 give 2 * 64 + 1 = 129; the TAG_CAT_MDI tag
            // is required and the phys type must parse as PhysTypes.
            var channel = int.Parse(measurementDescriptor.Tags["TAG_CAT_MDI"]) * 64 + (int)Enum.Parse<PhysTypes>(measurementDescriptor.PhysType);
            // Everything that talks to the unit runs inside this one interceptor call.
            return _interceptor.ExecuteAsync(async () =>
            {
                // The unit's clock is read on every call for its zone offset.
                var zoneOffset = (await _device.ReadTimeAsync(cancellationToken)).TimeLocal.TimeZone.GetTimeSpan();
                // An end of day or month is asked by the unit's dates, the days or months ReadingTime counts after
                // dtStart's up to dtEnd's (the last one's record is stamped after dtEnd); a profile's times within them.
                var integral = dataType is DataType.CumulativeEndOfDay or DataType.CumulativeEndOfMonth;
                // Only integral values are shifted into the unit's dates; profile and current
                // times keep dtStart and dtEnd as given.
                var dates = integral ? zoneOffset : TimeSpan.Zero;
                // Start moves into the unit's zone and on by one day or month, e.g. an end of day
                // with dtStart 10 May 22:00 at +3 becomes 11 May 01:00, then 12 May 01:00.
                var start = dataType == DataType.CumulativeEndOfDay ? (dtStart + dates).AddDays(1) : integral ? (dtStart + dates).AddMonths(1) : dtStart;
                // A missing PeriodValue counts as 0. Profile times are cut to dtStart..dtEnd
                // inclusive; integral and current times stay as ReadingTime gives them.
                var times = ReadingTime.GetFixationTimes(dataType, start, dtEnd + dates, zoneOffset, measurementDescriptor.Period,
                    (int)(measurementDescriptor.PeriodValue ?? 0)).Where(x => integral || dataType == DataType.CurrentValues || x >= dtStart && x <= dtEnd);
                // One request per fixation time, all in a single read.
                var values = await _device.ReadData(new CMD_CE_READ_FORMAT_12(times.Select(x => new RequestParams(dataType, tariff, channel, x)).ToList()),
                    cancellationToken);
                var result = new TimestampSequence<Measurement>();
                // DateTimeOffset takes an Unspecified or Local time as local and a Utc one as UTC;
                // either way the stamp ends in this computer's offset. Status 0 is good, any with
                // DataMissing is no data, any other is unreliable.
                foreach (var value in values)
                    result.Add(new TimestampData<Measurement>(new DateTimeOffset(value.fixationTime).ToLocalTime(), new Measurement(value.data, value.dataStatus == 0
                        ? MeasurementStatus.VS_DATAOK_TIMEOK
                        : value.dataStatus.HasFlag(DataStatus.DataMissing) ? MeasurementStatus.VS_DATANO_TIMEOK : MeasurementStatus.Unreliable)));
                return result;
            }, nameof(ReadMeasurements));
        }

        /// <summary>
        /// Only trailing NULs are cut; any inside the text stay.
        /// </summary>
        private static string Text(string value) => value.TrimEnd('\0');

        /// <summary>
        /// An on/off record under the journal's parameter symbols: its event type, an on record's
        /// flags (a number the journal shows bit by bit) and an off record's program version.
        /// </summary>
        private static Dictionary<string, string> OnOffParameters(OLP_ON_OFF_ANSWER record) => new()
        {
            ["EP_CEA_OLP_ON_OFF_EVENT_TYPE"] = record.EventType.ToString(),
            ["EP_CEA_OLP_ON_OFF_ON_FLAGS"] = record.OnRecord?.Flags.ToString(CultureInfo.InvariantCulture) ?? string.Empty,
            ["EP_CEA_OLP_ON_OFF_VERSION"] = record.OffRecord is { } off
                ? $"{off.MajorVersionNumber}.{off.MinorVersionNumber}{off.SubversionLetter}{off.SubversionNumber}" : string.Empty,
        };

        //-----------EXPORTS-----------//
        public Task<CMD_R_USPD_LOG_ANSWER> CMD_R_USPD_LOG(USPD_LOG_RequestFormatAbstract format, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.GetUSPDLog(format, token), nameof(CMD_R_USPD_LOG));

        /// <summary>
        /// Group reads hand the driver's async sequence out through Execute rather than
        /// ExecuteAsync.
        /// </summary>
        public IAsyncEnumerable<GroupAnswer<CEAC_R_EXCH_RESULTS_AUDIT_ANSWER>> ReadExchangeResultAsyncEnum(ushort[] indexes, CancellationToken token = default)
            => _interceptor.Execute(() => _device.GetMeterInfoAsync(indexes, token), nameof(ReadExchangeResultAsyncEnum));

        public Task<CEAC_RELAY_CONTROL_ANSWER> FUNC_RELAY_TURN_ON(CeaRelayAction action, byte actionPriority, IEnumerable<byte> sciFlags, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.RelayControl(action, actionPriority, sciFlags, token), nameof(FUNC_RELAY_TURN_ON));

        /// <summary>
        /// Corrects the unit's clock by its difference to this computer's, which may be at most
        /// MaxTimeShift seconds either way.
        /// </summary>
        public Task<sbyte> FUNC_CORRECT_TIME(CancellationToken token = default)
            => _interceptor.ExecuteAsync(async () =>
            {
                var time = await _device.ReadTimeAsync(token);
                // Positive means the unit is behind, e.g. computer 12:00:10 and unit 12:00:03 UTC
                // give +7; rounded to whole seconds.
                var shift = (int)Math.Round((DateTime.UtcNow - time.TimeUTC).TotalSeconds);
                // The cast to sbyte below relies on these checks, so MaxTimeShift must stay at
                // most 127.
                if (shift > MaxTimeShift)
                    throw new MaxThresholdTimeCorrectionException(LocalizationHelper.Get(nameof(MaxThresholdTimeCorrectionException)));
                if (shift < -MaxTimeShift)
                    throw new MinThresholdTimeCorrectionException(LocalizationHelper.Get(nameof(MinThresholdTimeCorrectionException)));
                return await _device.CorrectTimeAsync((sbyte)shift, token);
            }, nameof(FUNC_CORRECT_TIME));

        /// <summary>
        /// The time goes to the unit as given; its Kind is not changed here.
        /// </summary>
        public Task<DateTime> FUNC_SET_TIME(DateTime time, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteTimeAsync(time, token), nameof(FUNC_SET_TIME));

        public IAsyncEnumerable<GroupAnswer<CEAC_R_RELAY_CTRL_RES_EX_v4_8_ANSWER>> GetRelayControlStateGroup(ushort[] indexes, CancellationToken token = default)
            => _interceptor.Execute(() => _device.HEL_ReadRelayGroups(indexes, token), nameof(GetRelayControlStateGroup));

        public Task<CEAC_R_MWDI_RELAY_ST_FORMAT_2_ANSWER_LOAD> CEAC_R_MWDI_RELAY_ST_FORMAT_2_LOAD(ushort firstMeterIndex, ushort metersNumber, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.GetLoadRelayState(firstMeterIndex, metersNumber, token), nameof(CEAC_R_MWDI_RELAY_ST_FORMAT_2_LOAD));

        public Task<CEAC_R_MWDI_RELAY_ST_FORMAT_2_ANSWER_SIGNAL> CEAC_R_MWDI_RELAY_ST_FORMAT_2_SIGNAL(ushort firstMeterIndex, ushort metersNumber, RelayType relayType, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.GetSignalRelayState(firstMeterIndex, metersNumber, relayType, token), nameof(CEAC_R_MWDI_RELAY_ST_FORMAT_2_SIGNAL));

        public IAsyncEnumerable<GroupAnswer<CEAC_R_MWDI_RELAY_ST_EX_ANSWER>> CEAC_R_MWDI_RELAY_ST_EX(ushort[] indexes, RelayType relayType, CancellationToken token = default)
            => _interceptor.Execute(() => _device.Get_CEAC_R_MWDI_RELAY_ST_EX(indexes, relayType, token), nameof(CEAC_R_MWDI_RELAY_ST_EX));

        public Task<bool> ActionByConfiguration(SubCommands command, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ConfigurationActionControl(command, token), nameof(ActionByConfiguration));

        public Task<bool> DeleteDataFormat1(EraseOption command, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.DeleteData(command, token), nameof(DeleteDataFormat1));

        public Task<bool> DeleteDataFormat2(EraseOption command, DateTime startDt, DateTime endDt, ushort[] indexMeters, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.DeleteData(command, startDt, endDt, indexMeters, token), nameof(DeleteDataFormat2));

        public IAsyncEnumerable<GroupAnswer<CEAR_COMM_CHANNELS_GR_ANSWER>> ReadCommChannelsGroupAsync(ushort[] indexes, CancellationToken token = default)
            => _interceptor.Execute(() => _device.GetCEAR_COMM_CHANNELS_GR_ANSWERs(indexes, token), nameof(ReadCommChannelsGroupAsync));

        public IAsyncEnumerable<GroupAnswer<CEAR_TASKS_GR_ANSWER>> ReadTasksGroupAsync(ushort[] indexes, CancellationToken token = default)
            => _interceptor.Execute(() => _device.ReadTasks(indexes, token), nameof(ReadTasksGroupAsync));

        public IAsyncEnumerable<GroupAnswer<CEAR_ACC_GRPS_PARAMETERS_ANSWER>> ReadAccountingGroupsGroupAsync(ushort[] indexes, CancellationToken token = default)
            => _interceptor.Execute(() => _device.Get_CEAR_ACC_GRPS_PARAMETERS(indexes, token), nameof(ReadAccountingGroupsGroupAsync));

        public Task WriteSCIParametersAsyncEnum(IEnumerable<SingleGroupRequest<CEAR_MWDI_PARS47_GR_CONTROL>> values, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteGroupParametersSCIAsyncEnum(values, token), nameof(WriteSCIParametersAsyncEnum));

        public IAsyncEnumerable<GroupAnswer<CEAR_MWDI_PASS_GR_ANSWER>> ReadMWDIPasswords(ushort[] indexes, CancellationToken token = default)
            => _interceptor.Execute(() => _device.Pars_CEAR_MWDI_PASS_GR(indexes, token), nameof(ReadMWDIPasswords));

        public IAsyncEnumerable<GroupAnswer<SignalQualityStat>> ReadSignalQualityStat(ushort[] indexes, CancellationToken token = default)
            => _interceptor.Execute(() => _device.ReadSignalQualityStat(indexes, token), nameof(ReadSignalQualityStat));

        public Task<List<CMD_R_DIG_LOG_FORMAT_3_ANSWER>> ReadDeviceEvents(ushort[] inxsMeters, DateTime left, ushort inx, DateTime right, byte maxSize, byte versInx, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadDeviceEvents(inxsMeters, left, inx, right, maxSize, versInx, token), nameof(ReadDeviceEvents));

        public Task<CEAC_R_RELAY_CTRL_RES_ANSWER> GetRelayControlState(ushort firstMeterIndex, ushort metersNumber, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.GetRelayControlState(firstMeterIndex, metersNumber, token), nameof(GetRelayControlState));

        public Task WriteCommChannelsGroupAsync(IEnumerable<SingleGroupRequest<CEAR_COMM_CHANNELS_GR_WRITE>> parameters, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteCommChannelsGroupAsync(parameters, token), nameof(WriteCommChannelsGroupAsync));

        public Task WriteTasksGroupAsync(IEnumerable<SingleGroupRequest<CEAR_TASKS_GR_WRITE>> parameters, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteTasksGroupAsync(parameters, token), nameof(WriteTasksGroupAsync));

        public Task WriteAccountingGroupsGroupAsync(IEnumerable<SingleGroupRequest8b<CEAR_ACC_GRPS_PARAMETERS_WRITE>> parameters, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteAccountingGroupsGroupAsync(parameters, token), nameof(WriteAccountingGroupsGroupAsync));

        public Task<AccountingGroupMeasurementKinds[]> ReadAccountingGroupsMeasurementsKinds(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadAccountingGroupsMeasurementsKinds(token), nameof(ReadAccountingGroupsMeasurementsKinds));

        public Task<AccountingGroupMeasurementKinds[]> WriteAccountingGroupsMeasurementsKindsAsync(AccountingGroupMeasurementKinds[] measureKindsValues, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteAccountingGroupsMeasurementsKindsAsync(measureKindsValues, token), nameof(WriteAccountingGroupsMeasurementsKindsAsync));

        public Task<CEAR_COLLECTED_LOGS_ANSWER> ReadCollectedLogsSettingAsync(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadCollectedLogsSettingAsync(token), nameof(ReadCollectedLogsSettingAsync));

        public Task<CEAR_COLLECTED_LOGS_ANSWER> WriteCollectedLogsSettingAsync(CEAR_COLLECTED_LOGS_WRITE collectedLogsValue, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteCollectedLogsSettingAsync(collectedLogsValue, token), nameof(WriteCollectedLogsSettingAsync));

        public Task WriteMWDIPasswords(IEnumerable<SingleGroupRequest<CEAR_MWDI_PASS_GR_WRITE>> values, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteMWDIPasswords(values, token), nameof(WriteMWDIPasswords));

        /// <summary>
        /// From here each Read and Write passes the driver's value through unchanged; only the
        /// session timeout is converted here.
        /// </summary>
        public Task<OperatingMode> ReadGsmModuleWorkMode(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadGsmModuleWorkMode(token), nameof(ReadGsmModuleWorkMode));

        public Task<OperatingMode> WriteGsmModuleWorkMode(OperatingMode mode, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteGsmModuleWorkMode(mode, token), nameof(WriteGsmModuleWorkMode));

        public Task<ushort> ReadGsmGprsParametersSignalQualityRequestPeriod(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadGsmGprsParametersSignalQualityRequestPeriod(token), nameof(ReadGsmGprsParametersSignalQualityRequestPeriod));

        public Task<ushort> WriteGsmGprsParametersSignalQualityRequestPeriod(ushort parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteGsmGprsParametersSignalQualityRequestPeriod(parameter, token), nameof(WriteGsmGprsParametersSignalQualityRequestPeriod));

        public Task<GPRSAuthType> ReadGsmGprsParametersGPRSAuthType(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadGsmGprsParametersGPRSAuthType(token), nameof(ReadGsmGprsParametersGPRSAuthType));

        public Task<GPRSAuthType> WriteGsmGprsParametersGPRSAuthType(GPRSAuthType parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteGsmGprsParametersGPRSAuthType(parameter, token), nameof(WriteGsmGprsParametersGPRSAuthType));

        public Task<CsdExchangeSpeed> ReadGsmGprsParametersCsdExchangeSpeed(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadGsmGprsParametersCsdExchangeSpeed(token), nameof(ReadGsmGprsParametersCsdExchangeSpeed));

        public Task<CsdExchangeSpeed> WriteGsmGprsParametersCsdExchangeSpeed(CsdExchangeSpeed parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteGsmGprsParametersCsdExchangeSpeed(parameter, token), nameof(WriteGsmGprsParametersCsdExchangeSpeed));

        public Task<PreferredMode> ReadGsmGprsParametersPreferredMode(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadGsmGprsParametersPreferredMode(token), nameof(ReadGsmGprsParametersPreferredMode));

        public Task<PreferredMode> WriteGsmGprsParametersPreferredMode(PreferredMode parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteGsmGprsParametersPreferredMode(parameter, token), nameof(WriteGsmGprsParametersPreferredMode));

        public Task<SimSlot> ReadCsdSimnumCfg(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadCsdSimnumCfg(token), nameof(ReadCsdSimnumCfg));

        public Task<SimSlot> WriteCsdSimnumCfg(SimSlot parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteCsdSimnumCfg(parameter, token), nameof(WriteCsdSimnumCfg));

        public Task<ushort> ReadCsdParsRestartPeriod(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadCsdParsRestartPeriod(token), nameof(ReadCsdParsRestartPeriod));

        public Task<ushort> WriteCsdParsRestartPeriod(ushort parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteCsdParsRestartPeriod(parameter, token), nameof(WriteCsdParsRestartPeriod));

        public Task<bool> ReadCsdParsRestartOnDisconnect(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadCsdParsRestartOnDisconnect(token), nameof(ReadCsdParsRestartOnDisconnect));

        public Task<bool> WriteCsdParsRestartOnDisconnect(bool parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteCsdParsRestartOnDisconnect(parameter, token), nameof(WriteCsdParsRestartOnDisconnect));

        public Task<byte> ReadCsdParsInactivityRestartTimeout(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadCsdParsInactivityRestartTimeout(token), nameof(ReadCsdParsInactivityRestartTimeout));

        public Task<byte> WriteCsdParsInactivityRestartTimeout(byte parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteCsdParsInactivityRestartTimeout(parameter, token), nameof(WriteCsdParsInactivityRestartTimeout));

        public Task<CommunicationProtocol> ReadCsdParsCommunicationProtocol(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadCsdParsCommunicationProtocol(token), nameof(ReadCsdParsCommunicationProtocol));

        public Task<CommunicationProtocol> WriteCsdParsCommunicationProtocol(CommunicationProtocol parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteCsdParsCommunicationProtocol(parameter, token), nameof(WriteCsdParsCommunicationProtocol));

        public Task<IPAddress> ReadGprsSystemAddr(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadGprsSystemAddr(token), nameof(ReadGprsSystemAddr));

        public Task<IPAddress> WriteGprsSystemAddr(IPAddress parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteGprsSystemAddr(parameter, token), nameof(WriteGprsSystemAddr));

        public Task<IPAddress> ReadGprsServerIp(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadGprsServerIp(token), nameof(ReadGprsServerIp));

        public Task<IPAddress> WriteGprsServerIp(IPAddress parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteGprsServerIp(parameter, token), nameof(WriteGprsServerIp));

        public Task<string> ReadDomainName(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadDomainName(token), nameof(ReadDomainName));

        public Task<string> WriteDomainName(string parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteDomainName(parameter, token), nameof(WriteDomainName));

        public Task<ushort> ReadGprsServerPort(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadGprsServerPort(token), nameof(ReadGprsServerPort));

        public Task<ushort> WriteGprsServerPort(ushort parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteGprsServerPort(parameter, token), nameof(WriteGprsServerPort));

        public Task<ushort> ReadGprsServCmdTimeout(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadGprsServCmdTimeout(token), nameof(ReadGprsServCmdTimeout));

        public Task<ushort> WriteGprsServCmdTimeout(ushort parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteGprsServCmdTimeout(parameter, token), nameof(WriteGprsServCmdTimeout));

        public Task<byte> ReadGprsServCmdRerequest(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadGprsServCmdRerequest(token), nameof(ReadGprsServCmdRerequest));

        public Task<byte> WriteGprsServCmdRerequest(byte parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteGprsServCmdRerequest(parameter, token), nameof(WriteGprsServCmdRerequest));

        public Task<ushort> ReadGprsChanelPingTime(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadGprsChanelPingTime(token), nameof(ReadGprsChanelPingTime));

        public Task<ushort> WriteGprsChanelPingTime(ushort parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteGprsChanelPingTime(parameter, token), nameof(WriteGprsChanelPingTime));

        public Task<byte> ReadGprsSimChgMaxTries(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadGprsSimChgMaxTries(token), nameof(ReadGprsSimChgMaxTries));

        public Task<byte> WriteGprsSimChgMaxTries(byte parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteGprsSimChgMaxTries(parameter, token), nameof(WriteGprsSimChgMaxTries));

        public Task<byte> ReadInterBetwConnAtt(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadInterBetwConnAtt(token), nameof(ReadInterBetwConnAtt));

        public Task<byte> WriteInterBetwConnAtt(byte parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteInterBetwConnAtt(parameter, token), nameof(WriteInterBetwConnAtt));

        public Task<string> ReadEncriptionKey(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadEncriptionKey(token), nameof(ReadEncriptionKey));

        public Task<string> WriteEncriptionKey(string parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteEncriptionKey(parameter, token), nameof(WriteEncriptionKey));

        public Task<string> ReadConnTestingServer(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadConnTestingServer(token), nameof(ReadConnTestingServer));

        public Task<string> WriteConnTestingServer(string parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteConnTestingServer(parameter, token), nameof(WriteConnTestingServer));

        public Task<SimCardParameters> ReadGprsApn(SimSlot simSlot, UspdFirmwareVersion version, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadGprsApn(simSlot, version, token), nameof(ReadGprsApn));

        public Task<SimCardParameters> WriteGprsApn(SimCardParameters parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteGprsApn(parameter, token), nameof(WriteGprsApn));

        public Task<ResultCellSignalQuality> ReadCellSignalQuality(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadCellSignalQuality(token), nameof(ReadCellSignalQuality));

        public Task<List<BalanceResponse>> ReadBalanceResponse(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadBalanceResponse(token), nameof(ReadBalanceResponse));

        public Task<GpsStatus> ReadGpsStatus(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadGpsStatus(token), nameof(ReadGpsStatus));

        public Task<NetworkRegistrationStatus> ReadNetworkRegistrationStatus(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadNetworkRegistrationStatus(token), nameof(ReadNetworkRegistrationStatus));

        public Task<GpsStatusV4_11> ReadGpsStatusV4_11(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadGpsStatusV4_11(token), nameof(ReadGpsStatusV4_11));

        public Task<CipsState> ReadCipsState(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadCipsState(token), nameof(ReadCipsState));

        public Task<TcpServerParams> ReadTcpServerParams(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadTcpServerParams(token), nameof(ReadTcpServerParams));

        public Task<TcpServerParams> WriteTcpServerParams(TcpServerParams parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteTcpServerParams(parameter, token), nameof(WriteTcpServerParams));

        public Task<string> ReadObjectId(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadObjectId(token), nameof(ReadObjectId));

        public Task<string> WriteObjectId(string parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteObjectId(parameter, token), nameof(WriteObjectId));

        public Task<string> ReadUspdId(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadUspdId(token), nameof(ReadUspdId));

        public Task<string> WriteUspdId(string parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteUspdId(parameter, token), nameof(WriteUspdId));

        public Task<byte> ReadUspdAddr(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadUspdAddr(token), nameof(ReadUspdAddr));

        public Task<byte> WriteUspdAddr(byte parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteUspdAddr(parameter, token), nameof(WriteUspdAddr));

        /// <summary>The session timeout in seconds (5 to 1275, as the page edits it); the unit keeps it in 5-second steps in one byte.</summary>
        public async Task<ushort> ReadSessionTimeout(CancellationToken token = default)
            => (ushort)(await _interceptor.ExecuteAsync(() => _device.ReadSessionTimeout(token), nameof(ReadSessionTimeout)) * 5);

        /// <summary>
        /// Expects 5 to 1275 seconds, as the page allows; the quotient must fit a byte. Seconds are
        /// truncated to 5-second steps, e.g. 63 is written as 12 and returned as 60.
        /// </summary>
        public async Task<ushort> WriteSessionTimeout(ushort parameter, CancellationToken token = default)
            => (ushort)(await _interceptor.ExecuteAsync(() => _device.WriteSessionTimeout((byte)(parameter / 5), token), nameof(WriteSessionTimeout)) * 5);

        public Task<DirectInterfaceAccess> ReadDirectAccess(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadDirectAccess(token), nameof(ReadDirectAccess));

        public Task<DirectInterfaceAccess> WriteDirectAccess(DirectInterfaceAccess parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteDirectAccess(parameter, token), nameof(WriteDirectAccess));

        public Task<byte> ReadMwdiMaxTimeDiff(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadMwdiMaxTimeDiff(token), nameof(ReadMwdiMaxTimeDiff));

        public Task<byte> WriteMwdiMaxTimeDiff(byte parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteMwdiMaxTimeDiff(parameter, token), nameof(WriteMwdiMaxTimeDiff));

        public Task<InterfacesPriorityEnum> ReadInterfacesPriority(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadInterfacesPriority(token), nameof(ReadInterfacesPriority));

        public Task<InterfacesPriorityEnum> WriteInterfacesPriority(InterfacesPriorityEnum parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteInterfacesPriority(parameter, token), nameof(WriteInterfacesPriority));

        public Task<NetworkSettings> ReadEthernetParameters(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadEthernetParameters(token), nameof(ReadEthernetParameters));

        public Task<NetworkSettings> WriteEthernetParameters(NetworkSettings parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteEthernetParameters(parameter, token), nameof(WriteEthernetParameters));

        public Task<InterfaceSettings> ReadInterface(PhysInterfaceType parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadInterface(parameter, token), nameof(ReadInterface));

        public Task<InterfaceSettings> WriteInterface(InterfaceSettings parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteInterface(parameter, token), nameof(WriteInterface));

        public Task<WifiSettings> ReadWifiParameters(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadWifiParameters(token), nameof(ReadWifiParameters));

        public Task<WifiSettings> WriteWifiParameters(WifiSettings parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteWifiParameters(parameter, token), nameof(WriteWifiParameters));

        public Task<LockingParameters> ReadInterfacesLocking(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadInterfacesLocking(token), nameof(ReadInterfacesLocking));

        public Task<LockingParameters> WriteInterfacesLocking(LockingParameters parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteInterfacesLocking(parameter, token), nameof(WriteInterfacesLocking));

        public Task<SshClientParameters> ReadSshClientParams(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadSshClientParams(token), nameof(ReadSshClientParams));

        public Task<SshClientParameters> WriteSshClientParams(SshClientParameters parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteSshClientParams(parameter, token), nameof(WriteSshClientParams));

        public Task<SshServerParameters> ReadSshServerParams(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadSshServerParams(token), nameof(ReadSshServerParams));

        public Task<SshServerParameters> WriteSshServerParams(SshServerParameters parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteSshServerParams(parameter, token), nameof(WriteSshServerParams));

        public Task<LoggingSettings> ReadLoggingParameters(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadLoggingParameters(token), nameof(ReadLoggingParameters));

        public Task<LoggingSettings> WriteLoggingParameters(LoggingSettings parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteLoggingParameters(parameter, token), nameof(WriteLoggingParameters));

        public Task<DateTime> ReadLoggingOffDateTime(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadLoggingOffDateTime(token), nameof(ReadLoggingOffDateTime));

        public Task<DateTime> WriteLoggingOffDateTime(DateTime parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteLoggingOffDateTime(parameter, token), nameof(WriteLoggingOffDateTime));

        public Task<MdiWaitingTime> ReadModemsTimeouts(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadModemsTimeouts(token), nameof(ReadModemsTimeouts));

        public Task<MdiWaitingTime> WriteModemsTimeouts(MdiWaitingTime parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteModemsTimeouts(parameter, token), nameof(WriteModemsTimeouts));

        public Task<bool> ReadConcurrentCollection(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadConcurrentCollection(token), nameof(ReadConcurrentCollection));

        public Task<bool> WriteConcurrentCollection(bool parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteConcurrentCollection(parameter, token), nameof(WriteConcurrentCollection));

        public Task<ushort> ReadMaxPacket(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadMaxPacket(token), nameof(ReadMaxPacket));

        public Task<ushort> WriteMaxPacket(ushort parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteMaxPacket(parameter, token), nameof(WriteMaxPacket));

        public Task<bool> ReadAddrOriginControl(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadAddrOriginControl(token), nameof(ReadAddrOriginControl));

        public Task<bool> WriteAddrOriginControl(bool parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteAddrOriginControl(parameter, token), nameof(WriteAddrOriginControl));

        public Task<ushort> ReadMetersExchangeBan(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadMetersExchangeBan(token), nameof(ReadMetersExchangeBan));

        public Task<ushort> WriteMetersExchangeBan(ushort parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteMetersExchangeBan(parameter, token), nameof(WriteMetersExchangeBan));

        public Task<byte> ReadLoadProfInterCtrl(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadLoadProfInterCtrl(token), nameof(ReadLoadProfInterCtrl));

        public Task<byte> WriteLoadProfInterCtrl(byte parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteLoadProfInterCtrl(parameter, token), nameof(WriteLoadProfInterCtrl));

        public Task<bool> ReadRelStRdArc(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadRelStRdArc(token), nameof(ReadRelStRdArc));

        public Task<bool> WriteRelStRdArc(bool parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteRelStRdArc(parameter, token), nameof(WriteRelStRdArc));

        public Task<bool> ReadBattEventsFilt(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadBattEventsFilt(token), nameof(ReadBattEventsFilt));

        public Task<bool> WriteBattEventsFilt(bool parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteBattEventsFilt(parameter, token), nameof(WriteBattEventsFilt));

        public Task<bool> ReadRdTotArc(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadRdTotArc(token), nameof(ReadRdTotArc));

        public Task<bool> WriteRdTotArc(bool parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteRdTotArc(parameter, token), nameof(WriteRdTotArc));

        public Task<bool> ReadPowRdArc(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadPowRdArc(token), nameof(ReadPowRdArc));

        public Task<bool> WritePowRdArc(bool parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WritePowRdArc(parameter, token), nameof(WritePowRdArc));

        public Task<bool> ReadMwdisSnsControl(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadMwdisSnsControl(token), nameof(ReadMwdisSnsControl));

        public Task<bool> WriteMwdisSnsControl(bool parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteMwdisSnsControl(parameter, token), nameof(WriteMwdisSnsControl));

        public Task<ushort> ReadMaxMetersNumber(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadMaxMetersNumber(token), nameof(ReadMaxMetersNumber));

        public Task<ushort> WriteMaxMetersNumber(ushort parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteMaxMetersNumber(parameter, token), nameof(WriteMaxMetersNumber));

        public Task<bool> ReadChangeDatePerm(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadChangeDatePerm(token), nameof(ReadChangeDatePerm));

        public Task<bool> WriteChangeDatePerm(bool parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteChangeDatePerm(parameter, token), nameof(WriteChangeDatePerm));

        public Task<bool> ReadRelConfControl(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadRelConfControl(token), nameof(ReadRelConfControl));

        public Task<bool> WriteRelConfControl(bool parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteRelConfControl(parameter, token), nameof(WriteRelConfControl));

        public Task<MeterTimeSyncParameters> ReadDimsRtcSyncPars(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadDimsRtcSyncPars(token), nameof(ReadDimsRtcSyncPars));

        public Task<MeterTimeSyncParameters> WriteDimsRtcSyncPars(MeterTimeSyncParameters parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteDimsRtcSyncPars(parameter, token), nameof(WriteDimsRtcSyncPars));

        public Task<MdiDefaultPassword[]> ReadMwdiDfltPassword(Ce805mMeterType[] parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadMwdiDfltPassword(parameter, token), nameof(ReadMwdiDfltPassword));

        public Task<MdiDefaultPassword[]> WriteMwdiDfltPassword(MdiDefaultPassword[] parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteMwdiDfltPassword(parameter, token), nameof(WriteMwdiDfltPassword));

        public Task<SerialNumberShortener> ReadMwdisSnsTruncate(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadMwdisSnsTruncate(token), nameof(ReadMwdisSnsTruncate));

        public Task<SerialNumberShortener> WriteMwdisSnsTruncate(SerialNumberShortener parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteMwdisSnsTruncate(parameter, token), nameof(WriteMwdisSnsTruncate));

        public Task<DlmsSettings> ReadDlmsParameters(CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadDlmsParameters(token), nameof(ReadDlmsParameters));

        public Task<DlmsSettings> WriteDlmsParameters(DlmsSettings parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteDlmsParameters(parameter, token), nameof(WriteDlmsParameters));

        public Task<REG_USERS_ANSWER> ReadUsers(byte index, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.ReadUsers(index, token), nameof(ReadUsers));

        public Task<UserSettingsWrite> WriteUsers(UserSettingsWrite parameter, CancellationToken token = default)
            => _interceptor.ExecuteAsync(() => _device.WriteUsers(parameter, token), nameof(WriteUsers));
    }
}
