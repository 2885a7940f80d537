/*
 * Reads energy data from a meter over the SMPM packet protocol and sets its clock and relay. Init
 * builds a channel and a protocol instance from the configured libraries and wraps them in an
 * SmpmComm. StartSession then loads XML map entries into _mapObjects. ReadMeasurements groups
 * descriptors by data type and hands each group to the interval, integral, current or parameter
 * reader. Each reader picks matching map entries, programs packet ids and requests on SmpmComm,
 * runs one exchange that fills a list of answer packets, and decodes those packets into
 * per-descriptor timestamped values in Wh. The readers need _smpm from Init and map entries from
 * StartSession, so Init must run first, then StartSession, then any read.
 */
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Core.Model;
using Oblatia.Cloud.Primitives.Common.Enums;
using Oblatia.Cloud.Primitives.Common.Models;
using ArchivePeriod = Oblatia.Cloud.Primitives.Common.Enums.PeriodType;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmNeroCore.Abstracts;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmNeroCore.Classes;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmNeroCore.Common;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmNeroCore.Map;
using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets;
using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink;
using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.CurrentEnergy;
using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.CurrentEnergy.Common;
using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.Energy;
using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.Energy.Common;
using static Oblatia.Hes.Exchanger.Drivers.Smpm.SmpmProtocol;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmNeroCore
{
    /// <summary>
    /// One instance keeps its communication objects, LibMapName, _v0 and _mapObjects across calls,
    /// so state from an earlier session stays in place when a later one starts.
    /// </summary>
    public class SmpmNeroDevice : Core.Abstractions.Device, ISmpmDevice
    {
        /// <summary>
        /// Created in Init. Every read, clock and relay call goes through it, so calling any of
        /// them before Init dereferences null.
        /// </summary>
        private SmpmComm _smpm;
        /// <summary>
        /// Supplied by the constructor and used for error and warning logs. It is also handed to
        /// the map loader and to SmpmComm.
        /// </summary>
        private Runtime _runtime;
        /// <summary>
        /// Kept from Init so that its ProtocolConfig can be passed to SmpmComm.
        /// </summary>
        private DeviceConfiguration _deviceConfig;
        /// <summary>
        /// Protocol instance built by the protocol library's factory in Init from the configured
        /// protocol settings.
        /// </summary>
        private Protocol _protocolLib;
        /// <summary>
        /// Channel instance built by the channel library's factory in Init from the configured
        /// channel settings.
        /// </summary>
        private Channel _channel;
        /// <summary>
        /// Loader that turns an XML map file into HesSmpm entries. It is created once in the
        /// constructor and reused on every session start.
        /// </summary>
        private SmpmHesMap _map;
        private string _deviceFirmware;
        /// <summary>
        /// Version byte parsed by VersionComparison. LoadMapFromXml then uses it to choose the XML
        /// map file name.
        /// </summary>
        private byte _v0;
        /// <summary>
        /// Map symbol copied from the configuration in Init. StartSession builds LibMapName from
        /// it.
        /// </summary>
        private string _protoMapSymbol;
        private SmpmHesVersion _mapVersion;

        /// <summary>
        /// Links HES measurement and physical types to SMPM objects. Both object-selection helpers
        /// filter this list, so an empty list makes every measurement read throw
        /// UnsupportedDataException before any exchange.
        /// </summary>
        private readonly List<HesSmpm> _mapObjects = new List<HesSmpm>();
        /// <summary>
        /// Bound, in seconds, on the computed clock offset. It is compared against the absolute
        /// shift by the clock-shift overloads.
        /// </summary>
        private const short MaxTimeShift = 900;
        // The packets carry energies in kWh; measurements are handed on in Wh, the base unit that the
        // pages' MetricPrefix scales.
        private const int WhInKWh = 1000;
        /// <summary>
        /// Set in StartSession. It supplies the library path and the map file name for the current
        /// _v0.
        /// </summary>
        internal LibMapName LibMapName;
        LibMapName ISmpmDevice.LibMapName => throw new NotImplementedException();

        /// <summary>
        /// Only the runtime and the map loader are set here. The channel, protocol and SmpmComm are
        /// created later, in Init.
        /// </summary>
        public SmpmNeroDevice(Runtime runtime)
        {
            _runtime = runtime;
            _map = new SmpmHesMap(_runtime);
        }

        /// <summary>
        /// Looks up the channel and protocol libraries by their configured symbols, builds one
        /// instance of each from its factory, and wraps both, together with the protocol
        /// configuration, in a new SmpmComm. The method has no await, so it runs to completion
        /// synchronously, and any exception is carried in the returned task.
        /// </summary>
        public override async Task Init(DeviceConfiguration deviceConfiguration, LibraryStoreBase<IProtocolLibrary> protocols, LibraryStoreBase<IChannelLibrary> channels)
        {     
            var channel = channels[deviceConfiguration.ChannelSymbol];
            // The channel and the protocol must both exist before SmpmComm is built below, because
            // it takes both.
            _channel = channel.GetChannelFactory().CreateChannel(deviceConfiguration.ChannelConfig);
            var protocol = protocols[deviceConfiguration.ProtocolSymbol];
            _protocolLib = protocol.GetProtocolFactory().CreateProtocol(deviceConfiguration.ProtocolConfig);
            _protoMapSymbol = deviceConfiguration.ProtocolMapSymbol;
            _deviceConfig = deviceConfiguration;
            // Replaces any earlier SmpmComm, so calling Init again binds later calls to the new
            // channel and protocol.
            _smpm = new SmpmComm(_protocolLib, _channel, _deviceConfig.ProtocolConfig, _runtime);
        }

        public override async Task CompleteSession()
        {
        }

        public string GetDeviceType(string protoMap)
        {
            throw new NotImplementedException();
        }

        public override Task<TimestampSequence<Event>> ReadEvents(string eventType, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        public override Task<TimestampSequence<Event>> ReadEvents(string eventType, int index = 0, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        public override Task<TimestampSequence<Event>> ReadEvents(string eventType, DateTime dtStart, DateTime dtEnd, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        [Obsolete("Метод устарел")]
        public override Task<TimestampSequence<Measurement>> ReadMeasurement(MeasurementDescriptor measurementDescriptor, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        public override Task<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>[]> ReadMeasurements(IEnumerable<MeasurementDescriptor> measurementDescriptor,
            CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        public override Task<TimestampSequence<Measurement>> ReadMeasurements(MeasurementDescriptor measurementDescriptor, int index = 0,
            CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        [Obsolete("Метод устарел")]
        public override async Task<TimestampSequence<Measurement>> ReadMeasurements(MeasurementDescriptor measurementDescriptor, DateTime dtStart, DateTime dtEnd,
            CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Splits the descriptors by DataType and awaits one reader per type in turn, then
        /// concatenates what the readers return. Descriptors that a reader filters out get no entry
        /// in the result. An empty descriptor list returns an empty array without contacting the
        /// device.
        /// </summary>
        public override async Task<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>[]> ReadMeasurements(IEnumerable<MeasurementDescriptor> measurementDescriptor,
            DateTime dtStart, DateTime dtEnd, CancellationToken cancellationToken = default)
        {
            // Results from every data type are collected here and turned into an array only after
            // all types have been read.
            var result = new List<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>();
            // The zone offset is fixed at 0, so the local range equals the given range. The value
            // is passed on but has no effect.
            var timeZone = 0;
            var dtStartLocal = dtStart.AddMinutes(-timeZone);
            var dtEndLocal = dtEnd.AddMinutes(-timeZone);
            // Distinct keeps first-appearance order. For example, types [DT_CURRENT, DT_INTEGRAL,
            // DT_CURRENT] are read as DT_CURRENT and then DT_INTEGRAL, each once.
            var callDataTypes = measurementDescriptor.Select(s => s.DataType).Distinct().ToList();
            foreach (var dt in callDataTypes)
            {
                // Holds every descriptor of this type, including those the case below later
                // filters away.
                var descriptorsByDataType = measurementDescriptor.Where(w => w.DataType == dt).ToList();
                switch (dt)
                {
                    case "DT_INTERVAL":
                        {
                            // Only PT_MIN descriptors with a period value and no tags are read.
                            // Other interval descriptors are silently dropped rather than
                            // rejected.
                            var descriptorByPeriods = descriptorsByDataType.Where(w => w.Period == ArchivePeriod.Minutes && w.PeriodValue.HasValue && !w.Tags.Any());
                            // One read is made per distinct (Period, PeriodValue) pair.
                            // Descriptors at 30 and 60 minutes would give two reads, each passed
                            // only the descriptors of its own pair.
                            var periodValues = descriptorByPeriods.Select(s => (s.Period, s.PeriodValue)).Distinct().ToList();
                            foreach (var periodValue in periodValues)
                            {
                                var rInterval =
                                    await ReadMeasInterval(
                                        descriptorByPeriods.Where(w => w.PeriodValue == periodValue.PeriodValue && w.Period == periodValue.Period),
                                        periodValue.Period,
                                        periodValue.PeriodValue.Value,
                                        dtStartLocal,
                                        dtEndLocal,
                                        timeZone,
                                        cancellationToken);
                                // A null or empty reply adds nothing, so a pair with no values
                                // leaves no key in the output.
                                if (rInterval != null && rInterval.Any())
                                    result.AddRange(rInterval);
                            }
                            break;
                        }
                    case "DT_INTEGRAL":
                        {
                            // Only daily or monthly descriptors with period value 1 are read.
                            // Others of this data type are silently skipped.
                            var descriptorByPeriods = descriptorsByDataType.Where(w => (w.Period == ArchivePeriod.Days || w.Period == ArchivePeriod.Month) && w.PeriodValue == 1);
                            // Days and months are read separately, so a call makes at most two
                            // integral reads.
                            var periods = descriptorByPeriods.Select(s => s.Period).Distinct().ToList();
                            foreach (var period in periods)
                            {
                                var rIntegral =
                                    await ReadMeasIntegral(
                                        descriptorByPeriods.Where(w => w.Period == period),
                                        period,
                                        dtStartLocal,
                                        dtEndLocal,
                                        timeZone,
                                        cancellationToken);
                                if (rIntegral != null && rIntegral.Any())
                                    result.AddRange(rIntegral);
                            }
                            break;
                        }
                    case "DT_CURRENT":
                        {
                            try
                            {
                                // All descriptors of this type are passed on. ReadMeasInstants
                                // itself keeps only the instant descriptors that have no period
                                // value.
                                var rInstants =
                                    await ReadMeasInstants(
                                        descriptorsByDataType,
                                        timeZone,
                                        cancellationToken);
                                if (rInstants != null)
                                    result.AddRange(rInstants);
                            }
                            catch
                            {
                                throw;
                            }
                            break;
                        }
                    case "DT_PARAMETERS":
                        {
                            try
                            {
                                // The full list is passed here too. ReadMeasParameters uses the
                                // filtered subset to choose map objects but searches the full list
                                // when matching packets.
                                var rParameters =
                                    await ReadMeasParameters(
                                        descriptorsByDataType,
                                        timeZone,
                                        cancellationToken);
                                if (rParameters != null)
                                    result.AddRange(rParameters);
                            }
                            catch
                            {
                                throw;
                            }
                            break;
                        }
                    default:
                        {
                            // Any data type not handled here aborts the whole call, and results
                            // already read for earlier types are discarded.
                            throw new NotImplementedException($"Чтение измерений типа {dt} не поддерживается");
                        }
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Reads current energy values for DT_PARAMETERS descriptors. It selects map objects by
        /// data type and physical type, registers their packet ids, runs one exchange, and turns
        /// each returned current-energy packet into a value for the descriptor that matches its
        /// physical type and tariff. Values are scaled from kWh to Wh. Failures other than
        /// cancellation leave as UnsupportedDataException.
        /// </summary>
        private async Task<IEnumerable<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>> ReadMeasParameters(List<MeasurementDescriptor> descriptors, int timeZone, CancellationToken cancellationToken)
        {
            var result = new List<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>();
            // Joined text of all descriptors, used only in log and exception messages.
            var measDecr = GetMeasDescr(descriptors);
            // Only instant descriptors without a period value decide which map objects are
            // requested.
            var descriptorsParameters = descriptors.Where(w => w.Period == ArchivePeriod.Instant && !w.PeriodValue.HasValue).ToList();
            var res = GetSmpmObjectsByHesObject(descriptorsParameters, out var smpmObjectCaptureMeasures);
            // No matching map object ends the read before any exchange. This throw sits outside
            // the try block, so it reaches the caller without the wrapping applied below.
            if (!res)
                throw new UnsupportedDataException($"Объект {measDecr} не поддерживается", true);
            // The helper always assigns its out list, so this sequence is not null here, though it
            // can be empty only if res was false.
            var smpmObjects = smpmObjectCaptureMeasures!.Select(x => x.SmpmObjectInfo);
            var curTime = DateTime.Now;
            // The exchange fills this list with decoded answer packets, one object per packet.
            List<object> data = new List<object>();
            try
            {
                // Registers the packet ids for the selected map objects before the exchange that
                // collects their answers.
                await _smpm.SetPacketsId(smpmObjects, cancellationToken);
                // Unlike the other reads, no data requests or request time are prepared before
                // this exchange, and cancellation is not passed on.
                await _smpm.SmpmExchange(SmpmPacketsDlId.AllProfilesGetIndicatedExt, data, default);
                // Maps each descriptor to its own timestamped values. GetCurrentValueForDescriptor
                // fills it packet by packet.
                var meas = new Dictionary<MeasurementDescriptor, Dictionary<DateTimeOffset, (double, MeasurementStatus)>>();
                // The decoder reassigns its own parameter to the per-descriptor dictionary, so
                // this local instance is never written and stays empty.
                var smpmToHesDict = new Dictionary<DateTimeOffset, (double, MeasurementStatus)>();
                foreach (var packet in data)
                {
                    var physType = string.Empty;
                    // This switch repeats GetPhysType. An unknown packet leaves physType empty,
                    // and the descriptor lookup then finds no match and throws.
                    switch (packet)
                    {
                        case SmpmUl16bCurrentEnergyAPlus:
                            physType = "PHT_WAI";
                            break;
                        case SmpmUl16bCurrentEnergyAMinus:
                            physType = "PHT_WAE";
                            break;
                        case SmpmUl16bCurrentEnergyRPlus:
                            physType = "PHT_WRI";
                            break;
                        case SmpmUl16bCurrentEnergyRMinus:
                            physType = "PHT_WRE";
                            break;
                    }

                    // The cast throws for a packet that is not a current-energy packet, and that
                    // exception is wrapped as unsupported data below.
                    GetCurrentValueForDescriptor(meas, (SmpmUl16bCurrentEnergyBase)packet, smpmToHesDict, descriptors, curTime, physType);
                }

                // Each descriptor's dictionary becomes one TimestampSequence with values
                // multiplied by WhInKWh, so 12.5 kWh is reported as 12500 Wh.
                foreach (var (k, v) in meas)
                {
                    var measList = v.Select(s => new TimestampData<Measurement>(s.Key, new Measurement(s.Value.Item1 * WhInKWh, s.Value.Item2)));
                    var descriptorValue = new TimestampSequence<Measurement>();
                    foreach (var dv in measList)
                    {
                        descriptorValue.Add(dv);
                    }
                    result.Add(new KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>(k, descriptorValue));
                }
            }
            catch (UnsupportedDataException ex)
            {
                // The error is logged once here, then rethrown with the inner message appended to
                // a new text.
                _runtime.LogError($"При запросе измерений {measDecr} возникла ошибка {ex.Message}");
		        throw new UnsupportedDataException($"Не удалось запросить интегральные измерения {ex.Message}");
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new UnsupportedDataException($"Не удалось запросить интегральные измерения {e.Message}");
            }
            return result;
        }

        public override Task<string> ReadState(string stateName, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        public override Task<IEnumerable<KeyValuePair<string, string>>> ReadStates(IEnumerable<string> stateNames, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Prepares the map for this session: it builds LibMapName, checks the version and appends
        /// the XML map entries to _mapObjects. It either returns true or throws, never returning
        /// false.
        /// </summary>
        public override async Task<bool> StartSession(CancellationToken cancellationToken)
        {
            // Must come before LoadMapFromXml, which reads the library path and the map file name
            // from it.
            LibMapName = new LibMapName(_protoMapSymbol);
            // The firmware version is fixed as "1", so the version check always passes. The map
            // file is then chosen from _v0.
            var deviceFirmware = "1";
            if (!VersionComparison(deviceFirmware))
                throw new UnsupportedDeviceException($"Версия устройства {deviceFirmware} не поддерживается");
            // Runs after VersionComparison because the map file name depends on the _v0 set there.
            LoadMapFromXml(_mapVersion);
            return true;
        }

        /// <summary>
        /// Parses the version text as a byte into _v0 and accepts any value of at least 1. For
        /// example, "3" gives _v0 = 3 and returns true, while "300" or "x" fails the parse, leaves
        /// 0 and returns false. Null or empty text returns false without touching _v0.
        /// </summary>
        private bool VersionComparison(string deviceVersion)
        {
            if (!string.IsNullOrEmpty(deviceVersion))
            {
                // On a parse failure _v0 becomes 0, which fails the check below.
                bool parsed = byte.TryParse(deviceVersion, out _v0);
                if (!parsed)
                    _runtime.LogError($"При анализе версии устройства {deviceVersion} возникла ошибка");
                // With a byte value, 0 is the only value that fails this check.
                var result = _v0 >= 0x01;
                if (!result)
                    _runtime.LogError($"Версия {deviceVersion} не поддерживается");
                return result;
            }
            else
            {
                _runtime.LogError($"При анализе версии устройства {deviceVersion} возникла ошибка");
                return false;
            }
        }

        private bool DeviceComparison(string protoDeviceType, string deviceType)
        {
            if (deviceType.StartsWith(protoDeviceType))
                return true;
            else
            {
                _runtime.LogError($"Считанный тип устройства {deviceType} не соответствует установленному {protoDeviceType}");
                return false;
            }
        }

        public override Task<bool> WriteState(string name, object value, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        public override Task WriteState(IEnumerable<(string name, string value)> states, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Resolves the XML file name from _v0 through LibMapName and appends the loaded entries to
        /// _mapObjects.
        /// </summary>
        private void LoadMapFromXml(SmpmHesVersion mapVersion)
        {
            // Maps are appended on each session start, so repeated sessions add duplicate map
            // objects.
            var map = LoadMapFromXml(LibMapName.LibFullPath, LibMapName.GetXmlMapName(_v0));
            _mapObjects.AddRange(map);
        }

        /// <summary>
        /// Passes the library path and file name straight to the SmpmHesMap loader and returns its
        /// list.
        /// </summary>
        private List<HesSmpm> LoadMapFromXml(string lib, string xmlPath)
        {
            return _map.LoadFromXml(lib, xmlPath);
        }


        /// <summary>
        /// Reads hourly profile values between dtStart and dtEnd. It requests all mapped interval
        /// objects and runs one exchange. Each hour in the range is then assigned to the answer
        /// packet that holds its day and eight-hour slice, and the hour's value is taken from that
        /// packet. The result has at most one key, and its values are in Wh.
        /// </summary>
        private async Task<IEnumerable<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>> ReadMeasInterval(IEnumerable<MeasurementDescriptor> descriptors,
            ArchivePeriod period, uint periodValue, DateTime dtStart, DateTime dtEnd, long timeZone, CancellationToken ct)
        {
            var result = new List<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>();
            var measDecr = GetMeasDescr(descriptors);
            // Only 60-minute interval descriptors are sent to the meter request. The caller may
            // pass other PT_MIN period values, but those are not requested.
            var descriptorsInterval = descriptors.Where(w => w.PeriodValue == 60 && w.Period == ArchivePeriod.Minutes).ToList();
            // Map objects are chosen by data type alone here, not by the descriptors, so every
            // mapped interval object is requested.
            var res = SmpmMeasObjectsByHes("DT_INTERVAL", null, out var smpmMeasObjects);
            if (!res)
                throw new UnsupportedDataException($"Объект {measDecr} не поддерживается", true);
            var smpmObjects = smpmMeasObjects!.Select(x => x.SmpmObjectInfo).ToList();
            var answer = new List<object>();
            try
            {
                await _smpm.SetPacketsId(smpmObjects, ct);
                // The per-range requests are built from the 60-minute descriptors only. If none
                // has that period, the list passed here is empty.
                await _smpm.GetDataRequestsForInterval(descriptorsInterval, dtStart, dtEnd, ct);
                // Same order as the other readers: ids, then requests, then the exchange that
                // fills answer.
                await _smpm.SmpmExchange(SmpmPacketsDlId.AllProfilesGetIndicatedExt, answer, ct);
                // meas ends up with at most one key. smpmToHesDict collects the value of every
                // hour before it is attached to that key.
                var meas = new Dictionary<MeasurementDescriptor, Dictionary<DateTimeOffset, (double, MeasurementStatus)>>();
                var smpmToHesDict = new Dictionary<DateTimeOffset, (double, MeasurementStatus)>();

                // The cast throws if any answer is not an hourly profile packet. The outer catch
                // turns that into unsupported data.
                var answeredData = answer.Cast<SmpmUl16bHourProfiles>().ToList();
                var responseDict = new Dictionary<SmpmUl16bHourProfiles, List<DateTime>>();
                // Walks hours from dtEnd back to dtStart inclusive, so a range of N whole hours
                // yields N+1 timestamps. Each hour is bound to one hourly profile packet, which
                // must already be among the answers.
                for (var dt = dtEnd; dt >= dtStart; dt = dt.AddHours(-1))
                {
                    var answerList = new List<SmpmUl16bHourProfiles>();
                    // Hour is always 0–23, so exactly one of the three cases below runs.
                    var hour = dt.Hour;
                    switch (hour)
                    {
                        // Each day is split into three eight-hour slices: hours 0–7 use slice
                        // index 0, 8–15 use 1 and 16–23 use 2. A packet holds one slice of one
                        // day.
                        case >= 00 when hour < 8:
                        {
                            // Only answers for the matching slice are kept here. The day is
                            // selected from them next.
                            answerList = answeredData.Where(x => x.EhIdx == 0).ToList();
                            break;
                        }
                        case >= 8 when hour < 16:
                        {
                            answerList = answeredData.Where(x => x.EhIdx == 1).ToList();
                            break;
                        }
                        case >= 16 when hour < 24:
                        {
                            answerList = answeredData.Where(x => x.EhIdx == 2).ToList();
                            break;
                        }
                    }

                    SmpmUl16bHourProfiles neededAnswer;
                    try
                    {
                        // The packet is matched by day of year only, so one range that covers the
                        // same calendar day in two years would resolve both to the first packet
                        // found. If no answer exists for the needed slice and day, the whole read
                        // fails rather than yielding a partial result.
                        neededAnswer = answerList.Where(x => x.DayIdx == dt.DayOfYear).First();
                    }
                    catch (Exception)
                    {
                        throw new UnsupportedDataException("Не удалось ответ с нужным днем и из нужного среза", true);
                    }
                    // Groups the requested hours by the packet that carries them, so each packet
                    // is decoded once for all of its hours.
                    if (responseDict.ContainsKey(neededAnswer))
                    {
                        // Hours are walked newest first, so each packet's list runs from later to
                        // earlier hours.
                        responseDict[neededAnswer].Add(dt);
                    }
                    else
                    {
                        responseDict[neededAnswer] = new List<DateTime>() { dt };
                    }
                }

                // Each packet is visited once, with all the hours grouped under it.
                foreach (var (obj, objDateTimeList) in responseDict)
                {
                    foreach(var dateTime in objDateTimeList)
                    {
                        // This starting value is always replaced, because every hour from 0 to 23
                        // has a case below.
                        var dictItem = (0.0, MeasurementStatus.Normal);
                        // Within a slice, values are stored in reverse: the first hour of the
                        // slice reads Val7 and the last reads Val0. For example, hour 9 is the
                        // second hour of slice 1 and reads Val6.
                        switch (dateTime.Hour)
                        {
                            case 00:
                            case 08:
                            case 16:
                                dictItem = (obj.Val7, SmpmComm.GetMeasState(obj.Valid7));
                                break;
                            case 01:
                            case 09:
                            case 17:
                                dictItem = (obj.Val6, SmpmComm.GetMeasState(obj.Valid6));
                                break;
                            case 02:
                            case 10:
                            case 18:
                                dictItem = (obj.Val5, SmpmComm.GetMeasState(obj.Valid5));
                                break;
                            case 03:
                            case 11:
                            case 19:
                                dictItem = (obj.Val4, SmpmComm.GetMeasState(obj.Valid4));
                                break;
                            case 04:
                            case 12:
                            case 20:
                                dictItem = (obj.Val3, SmpmComm.GetMeasState(obj.Valid3));
                                break;
                            case 05:
                            case 13:
                            case 21:
                                dictItem = (obj.Val2, SmpmComm.GetMeasState(obj.Valid2));
                                break;
                            case 06:
                            case 14:
                            case 22:
                                dictItem = (obj.Val1, SmpmComm.GetMeasState(obj.Valid1));
                                break;
                            case 07:
                            case 15:
                            case 23:
                                dictItem = (obj.Val0, SmpmComm.GetMeasState(obj.Valid0));
                                break;

                        }
                        // A later assignment for the same timestamp replaces the earlier one, so a
                        // timestamp listed twice keeps one value.
                        smpmToHesDict[dateTime] = dictItem;
                    }
                }


                MeasurementDescriptor descriptor;
                try
                {
                    // Every interval value is reported under the first active-import descriptor
                    // only. Other interval descriptors passed in get no result, and if none is
                    // active-import the read fails.
                    descriptor = descriptors.Where(x => x.PhysType == "PHT_WAI").First();
                }
                catch (Exception)
                {
                    throw new UnsupportedDataException("Не удалось получить нужный дескриптор для интервальных данных");
                }
                // The timestamps are the loop's DateTime values, turned into DateTimeOffset when
                // stored. Values whose Kind is local or unspecified take the host's offset.
                meas[descriptor] = smpmToHesDict;

                // Same conversion as the other readers: one TimestampSequence per descriptor, each
                // value multiplied by 1000.
                foreach (var (k, v) in meas)
                {
                    var measList = v.Select(s => new TimestampData<Measurement>(s.Key, new Measurement(s.Value.Item1 * WhInKWh, s.Value.Item2)));
                    var descriptorValue = new TimestampSequence<Measurement>();
                    foreach (var dv in measList)
                    {
                        descriptorValue.Add(dv);
                    }
                    result.Add(new KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>(k, descriptorValue));
                }
            }
            catch (UnsupportedDataException ex)
            {
                _runtime.LogError($"При запросе измерений {measDecr} возникла ошибка {ex.Message}");
                throw new UnsupportedDataException($"Не удалось запросить интегральные измерения {ex.Message}");
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new UnsupportedDataException($"Не удалось запросить интегральные измерения {e.Message}");
            }
            return result;
        }

        /// <summary>
        /// Reads daily or monthly energy archives for a single period. It requests the mapped
        /// integral objects of that period and runs one exchange, then groups the answers by energy
        /// type and tariff. Dates from dtEnd back to dtStart are spread over each group's packets
        /// four at a time, and each packet's fields become per-date values for the descriptor with
        /// the matching physical type and tariff.
        /// </summary>
        private async Task<List<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>> ReadMeasIntegral(IEnumerable<MeasurementDescriptor> descriptors,
            ArchivePeriod period, DateTime dtStart, DateTime dtEnd, long timeZone, CancellationToken ct)
        {
            var result = new List<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>();
            var measDecr = GetMeasDescr(descriptors);
            // Only descriptors with period value 1 are requested. The caller already filters
            // DT_INTEGRAL down to daily and monthly descriptors with that value.
            var descriptorsIntegral = descriptors.Where(w => w.PeriodValue == 1).ToList();
            // Map entries are filtered by data type and by the period's enum name. For example,
            // Days matches entries whose Period text is "Days".
            var res = SmpmMeasObjectsByHes("DT_INTEGRAL", period, out var smpmMeasObjects);
            if (!res)
                throw new UnsupportedDataException($"Объект {measDecr} не поддерживается", true);
            var smpmObjects = smpmMeasObjects!.Select(x => x.SmpmObjectInfo).ToList();
            var answer = new List<object>();
            try
            {
                await _smpm.SetPacketsId(smpmObjects, ct);
                // Built from the filtered descriptors. The map objects above were chosen by data
                // type and period, not by these descriptors.
                await _smpm.GetDataRequestsForIntegral(descriptorsIntegral, ct);
                // The end date comes first and the start date second here. That order is kept as
                // the call requires.
                await _smpm.SetDateTimeForIntegralDataRequests(dtEnd, dtStart, ct);
                await _smpm.SmpmExchange(SmpmPacketsDlId.AllProfilesGetIndicatedExt, answer, ct);
                var meas = new Dictionary<MeasurementDescriptor, Dictionary<DateTimeOffset, (double, MeasurementStatus)>>();

                // Only Days and Month have cases. Any other period matches neither, leaving meas
                // and the result empty.
                switch (period)
                {
                    case ArchivePeriod.Days:
                    {
                        // The cast throws if an answer is not a daily energy packet. The outer
                        // catch reports that as unsupported data.
                        var answeredData = answer.Cast<SmpmUl16bDailyEnergy>().ToList();
                        
                        var responseDict = new Dictionary<SmpmUl16bDailyEnergy, List<DateTime>>();
                        // GroupBy keeps answer order within a group, so the first packet of a
                        // group receives the dates closest to dtEnd.
                        foreach (var group in answeredData.GroupBy(x => (x.EneType, x.TarNum)))
                        {
                            var groupData = group.ToList();
                            // counter counts the dates given to the current packet, and i indexes
                            // that packet within the group.
                            var counter = 0;
                            var i = 0;
                            // Days are walked from dtEnd backwards for each energy type and tariff,
                            // and each answer packet covers four consecutive days. Day 0–3 maps to
                            // the group's first packet, day 4–7 to its second, and so on. A range
                            // longer than four days times the number of packets in the group throws
                            // an index error, which is wrapped as unsupported data.
                            for (var dt = dtEnd; dt >= dtStart; dt = dt.AddDays(-1))
                            {
                                // After four dates the next packet is used. With dtEnd on day 10
                                // and dtStart on day 3, days 10 to 7 go to packet 0 and days 6 to
                                // 3 go to packet 1.
                                if (counter >= 4)
                                {
                                    counter = 0;
                                    ++i;
                                }

                                if (responseDict.ContainsKey(groupData[i]))
                                {
                                    responseDict[groupData[i]].Add(dt);
                                }
                                else
                                {
                                    // A packet seen for the first time gets a new list. Later
                                    // dates are appended in descending order.
                                    responseDict[groupData[i]] = new List<DateTime>() { dt };
                                }

                                ++counter;
                            }
                        }

                        foreach (var (obj, objDateTimeList) in responseDict)
                        {
                            // A new dictionary is made for each packet and later merged into the
                            // descriptor's series.
                            var smpmToHesDict = new Dictionary<DateTimeOffset, (double, MeasurementStatus)>();
                            MeasurementDescriptor descriptor;
                            try
                            {
                                // A descriptor without a TAG_CAT_TARIFF tag makes the indexer
                                // throw, which is reported the same way as no match.
                                descriptor = descriptors.Where(x =>
                                        x.PhysType == SmpmComm.GetDescriptorPhysTypeFromEneType(obj.EneType) &&
                                        x.Tags["TAG_CAT_TARIFF"] == SmpmComm.GetDescriptorTariffFromIntegralEnergyField(obj.TarNum))
                                    .First();
                            }
                            catch (Exception)
                            {
                                throw new UnsupportedDataException("Не удалось получить нужные дескрипторы по типу физ. величины и тарифу");
                            }

                            // Position inside the four-day group selects the field. The newest day
                            // is Energy0, and each older day subtracts one more field. For
                            // example, with Energy0=100 and Energy1=30, day 0 is 100 and day 1 is
                            // 70. The magnitude is taken, so a negative difference is reported as
                            // positive.
                            for (int objCount = 0; objCount < objDateTimeList.Count; objCount++)
                            {
                                double value = 0;
                                var status = MeasurementStatus.Normal;
                                // objCount follows the list order from dtEnd, so objCount 0 is the
                                // newest date in this packet. With Energy0=100, Energy1=30 and
                                // Energy2=20, objCount 2 gives 50.
                                switch (objCount % 4)
                                {
                                    case 0:
                                        value = obj.Energy0;
                                        status = SmpmComm.GetMeasState(obj.Valid0);
                                        break;
                                    case 1:
                                        value = obj.Energy0 - obj.Energy1;
                                        status = SmpmComm.GetMeasState(obj.Valid1);
                                        break;
                                    case 2:
                                        value = obj.Energy0 - obj.Energy1 - obj.Energy2;
                                        status = SmpmComm.GetMeasState(obj.Valid2);
                                        break;
                                    case 3:
                                        value = obj.Energy0 - obj.Energy1 - obj.Energy2 - obj.Energy3;
                                        status = SmpmComm.GetMeasState(obj.Valid3);
                                        break;
                                }

                                var dictItem = (Math.Abs(value), status);
                                smpmToHesDict[objDateTimeList[objCount]] = dictItem;
                            }

                            // Several packets can resolve to the same descriptor. Their timestamps
                            // are merged into one series, and Add throws on a duplicate timestamp;
                            // that exception is wrapped as unsupported data.
                            if (meas.ContainsKey(descriptor))
                            {
                                foreach (var (k, v) in smpmToHesDict)
                                {
                                    meas[descriptor].Add(k, v);
                                }
                            }
                            else
                            {
                                meas[descriptor] = smpmToHesDict;
                            }
                        }
                        break;
                    }
                    case ArchivePeriod.Month:
                    {
                        // The cast throws if an answer is not a monthly energy packet. The outer
                        // catch wraps that as unsupported data.
                        var answeredData = answer.Cast<SmpmUl16bMonthlyEnergy>().ToList();
                        var responseDict = new Dictionary<SmpmUl16bMonthlyEnergy, List<DateTime>>();
                        foreach (var group in answeredData.GroupBy(x => (x.EneType, x.TarNum)))
                        {
                            var groupData = group.ToList();
                            int counter = 0;
                            var i = 0;
                            // The monthly path has the same layout as the daily one, with four
                            // months per packet and months walked back from dtEnd.
                            for (var dt = dtEnd; dt >= dtStart; dt = dt.AddMonths(-1))
                            {
                                // For example, dtEnd in month 12 and dtStart in month 5 give
                                // months 12 to 9 to packet 0 and months 8 to 5 to packet 1.
                                if (counter >= 4)
                                {
                                    counter = 0;
                                    ++i;
                                }

                                if (responseDict.ContainsKey(groupData[i]))
                                {
                                    // AddMonths clamps the day of month, so a dtEnd on the 31st
                                    // steps back to the 30th in a 30-day month, and the later
                                    // dates keep that smaller day.
                                    responseDict[groupData[i]].Add(dt);
                                }
                                else
                                {
                                    responseDict[groupData[i]] = new List<DateTime>() { dt };
                                }

                                ++counter;
                            }
                        }

                        foreach (var (obj, objDateTimeList) in responseDict)
                        {
                            var smpmToHesDict = new Dictionary<DateTimeOffset, (double, MeasurementStatus)>();
                            MeasurementDescriptor descriptor;
                            try
                            {
                                // The same lookup as the daily path, so a monthly descriptor also
                                // needs a TAG_CAT_TARIFF tag matching the packet's tariff.
                                descriptor = descriptors.Where(x =>
                                        x.PhysType == SmpmComm.GetDescriptorPhysTypeFromEneType(obj.EneType) &&
                                        x.Tags["TAG_CAT_TARIFF"] == SmpmComm.GetDescriptorTariffFromIntegralEnergyField(obj.TarNum))
                                    .First();
                            }
                            catch (Exception)
                            {
                                throw new UnsupportedDataException("Не удалось получить нужные дескрипторы по типу физ. величины и тарифу");
                            }

                            for (int objCount = 0; objCount < objDateTimeList.Count; objCount++)
                            {
                                double value = 0;
                                var status = MeasurementStatus.Normal;
                                // Same differencing as the daily path. Fields 500, 120, 80 and 60
                                // give 500, 380, 300 and 240 for the four newest months.
                                switch (objCount % 4)
                                {
                                    case 0:
                                        value = obj.Energy0;
                                        status = SmpmComm.GetMeasState(obj.Valid0);
                                        break;
                                    case 1:
                                        value = obj.Energy0 - obj.Energy1;
                                        status = SmpmComm.GetMeasState(obj.Valid1);
                                        break;
                                    case 2:
                                        value = obj.Energy0 - obj.Energy1 - obj.Energy2;
                                        status = SmpmComm.GetMeasState(obj.Valid2);
                                        break;
                                    case 3:
                                        value = obj.Energy0 - obj.Energy1 - obj.Energy2 - obj.Energy3;
                                        status = SmpmComm.GetMeasState(obj.Valid3);
                                        break;
                                }

                                var dictItem = (Math.Abs(value), status);
                                smpmToHesDict[objDateTimeList[objCount]] = dictItem;
                            }

                            // Merges packets that resolve to one descriptor exactly as the daily
                            // path does.
                            if (meas.ContainsKey(descriptor))
                            {
                                foreach (var (k, v) in smpmToHesDict)
                                {
                                    meas[descriptor].Add(k, v);
                                }
                            }
                            else
                            {
                                meas[descriptor] = smpmToHesDict;
                            }
                        }
                        break;
                    }
                }


                // Daily and monthly results share this conversion into Wh sequences, one per
                // descriptor.
                foreach (var (k, v) in meas)
                {
                    var measList = v.Select(s => new TimestampData<Measurement>(s.Key, new Measurement(s.Value.Item1 * WhInKWh, s.Value.Item2)));
                    var descriptorValue = new TimestampSequence<Measurement>();
                    foreach (var dv in measList)
                    {
                        descriptorValue.Add(dv);
                    }
                    result.Add(new KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>(k, descriptorValue));
                }
            }
            catch (UnsupportedDataException ex)
            {
                // Logged once, then rethrown with the inner message appended.
                _runtime.LogError($"При запросе измерений {measDecr} возникла ошибка {ex.Message}");
                throw new UnsupportedDataException($"Не удалось запросить интегральные измерения {ex.Message}");
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new UnsupportedDataException($"Не удалось запросить интегральные измерения {e.Message}");
            }
            return result;
        }

        /// <summary>
        /// Reads current energy totals for DT_CURRENT. Unlike ReadMeasParameters, it sends data
        /// requests stamped with host time and matches packets only against the instant
        /// descriptors. It also rejects any packet whose type has no physical-type code. Values are
        /// returned in Wh, one sequence per matched descriptor.
        /// </summary>
        private async Task<IEnumerable<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>> ReadMeasInstants(List<MeasurementDescriptor> descriptors, int timeZone, CancellationToken ct)
        {
            var result = new List<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>();
            var measDecr = GetMeasDescr(descriptors);
            var descriptorsInstants = descriptors.Where(w => w.Period == ArchivePeriod.Instant && !w.PeriodValue.HasValue).ToList();
            var res = GetSmpmObjectsByHesObject(descriptorsInstants, out var smpmObjectCaptureMeasures);
            // No matching map object ends the read before any exchange. This throw is outside the
            // try block, so it is not rewrapped.
            if (!res || smpmObjectCaptureMeasures == null)
                throw new UnsupportedDataException($"Объект {measDecr} не поддерживается", true);
            var smpmObjectsInfo = smpmObjectCaptureMeasures.Select(x => x.SmpmObjectInfo).ToList();
            // Host time at the start of the read, used as the timestamp of the current-data
            // request.
            var curTime = DateTime.Now;
            var answer = new List<object>();
            try
            {
                await _smpm.SetPacketsId(smpmObjectsInfo, ct);
                await _smpm.GetDataRequestsForCurrent(descriptorsInstants, ct);
                // Stamps the requests prepared just above. It must run after
                // GetDataRequestsForCurrent and before the exchange.
                await _smpm.SetDateTimeForCurrentDataRequests(curTime, ct);
                await _smpm.SmpmExchange(SmpmPacketsDlId.AllProfilesGetIndicatedExt, answer, ct);
                var meas = new Dictionary<MeasurementDescriptor, Dictionary<DateTimeOffset, (double, MeasurementStatus)>>();
                var smpmToHesDict = new Dictionary<DateTimeOffset, (double, MeasurementStatus)>();
                foreach (var packet in answer)
                {
                    // An unrecognised packet yields an empty code, and the check below aborts the
                    // whole read.
                    var physType = GetPhysType(packet);
                    if (physType == string.Empty)
                        throw new UnsupportedDataException("Не удалось получить тип физ. величины из полученного пакета", true);
                    // The call clears a tariff flag in the packet's TarField, so decoding the same
                    // packet twice would resolve to a different tariff.
                    GetCurrentValueForDescriptor(meas, (SmpmUl16bCurrentEnergyBase) packet, smpmToHesDict, descriptorsInstants, curTime, physType);
                }

                // One TimestampSequence per descriptor, with values converted from kWh to Wh.
                foreach (var (k, v) in meas)
                {
                    var measList = v.Select(s => new TimestampData<Measurement>(s.Key, new Measurement(s.Value.Item1 * WhInKWh, s.Value.Item2)));
                    var descriptorValue = new TimestampSequence<Measurement>();
                    foreach (var dv in measList)
                    {
                        descriptorValue.Add(dv);
                    }
                    result.Add(new KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>(k, descriptorValue));
                }
            }
            catch (UnsupportedDataException ex)
            {
                _runtime.LogError($"При запросе измерений {measDecr} возникла ошибка {ex.Message}");
                throw new UnsupportedDataException($"Не удалось запросить интегральные измерения {ex.Message}");
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new UnsupportedDataException($"Не удалось запросить интегральные измерения {e.Message}");
            }
            return result;
        }

        /// <summary>
        /// Maps each of the four current-energy packet classes to its physical-type code. Any other
        /// object, including null, yields an empty string.
        /// </summary>
        private string GetPhysType(object packet)
        {
            var physType = string.Empty;
            switch (packet)
            {
                case SmpmUl16bCurrentEnergyAPlus:
                    physType = "PHT_WAI";
                    break;
                case SmpmUl16bCurrentEnergyAMinus:
                    physType = "PHT_WAE";
                    break;
                case SmpmUl16bCurrentEnergyRPlus:
                    physType = "PHT_WRI";
                    break;
                case SmpmUl16bCurrentEnergyRMinus:
                    physType = "PHT_WRE";
                    break;
            }
            return physType;
        }

        /// <summary>
        /// Returns the tariff name for the first set flag and clears that flag in the caller's
        /// array. Repeated calls on the same packet therefore step through the tariffs in order. If
        /// no flag is set, the result is T0.
        /// </summary>
        private static string GetDescriptorTariffFromCurrentEnergyField(bool[] tarField)
        {
            var result = string.Empty;
            // Flag index i gives tariff i+1 for the first eight positions. For example, flags
            // [false, true, true] give T2 and leave [false, false, true].
            for (var i = 0; i < tarField.Length; i++)
            {
                if (tarField[i])
                {
                    // The array is changed in place. The descriptor lookup below calls this once
                    // per packet before the search, and GetRemainsTariffs then counts the flags
                    // left after this one.
                    tarField[i] = false;
                    switch (i)
                    {
                        case 0:
                            result = "T1";
                            break;
                        case 1:
                            result = "T2";
                            break;
                        case 2:
                            result = "T3";
                            break;
                        case 3:
                            result = "T4";
                            break;
                        case 4:
                            result = "T5";
                            break;
                        case 5:
                            result = "T6";
                            break;
                        case 6:
                            result = "T7";
                            break;
                        case 7:
                            result = "T8";
                            break;
                        // A first set flag beyond index 7 gives T0, the same as no flag at all.
                        default:
                            result = "T0";
                            break;
                    }

                    break;
                }
            }

            if (result == string.Empty)
            {
                result = "T0";
            }

            return result;
        }

        /// <summary>
        /// Counts the tariff flags still set after GetDescriptorTariffFromCurrentEnergyField has
        /// cleared one or more of them.
        /// </summary>
        private static int GetRemainsTariffs(bool[] tarField)
        {
            // An empty array counts as zero, which the decoder treats as the total field.
            var counter = 0;
            foreach (var tarif in tarField)
            {
                if (tarif)
                {
                    ++counter;
                }
            }
            return counter;
        }

        /// <summary>
        /// Decodes one current-energy packet. It takes the packet's first tariff flag, finds the
        /// descriptor with the given physical type and that tariff tag, and uses the number of
        /// remaining flags to pick the energy field that holds the value. The value is stored in
        /// that descriptor's dictionary inside meas.
        /// </summary>
        private static void GetCurrentValueForDescriptor(Dictionary<MeasurementDescriptor, Dictionary<DateTimeOffset, (double, MeasurementStatus)>> meas,
            SmpmUl16bCurrentEnergyBase packet, Dictionary<DateTimeOffset, (double, MeasurementStatus)> smpmToHesDict,
            List<MeasurementDescriptor> descriptors, DateTime curTime, string physType)
        {
            MeasurementDescriptor descriptor;
            // For example, flags [true, true, true, true] give T1 with three flags left, so
            // EneField1 is read. A packet with no flags gives T0 with none left, so the total is
            // read.
            var tariff = GetDescriptorTariffFromCurrentEnergyField(packet.TarField);
            try
            {
                // A descriptor without a TAG_CAT_TARIFF entry makes the indexer throw inside the
                // lambda. The catch reports that the same way as no match.
                descriptor = descriptors.Where(x =>
                        x.PhysType == physType &&
                        x.Tags["TAG_CAT_TARIFF"] == tariff)
                    .First();
            }
            catch (Exception)
            {
                throw new UnsupportedDataException("Не удалось получить нужные дескрипторы по типу физ. величины и тарифу");
            }

            // The descriptor's existing dictionary is reused, so several packets for one
            // descriptor add to it. The dictionary passed in as an argument is not used beyond
            // this point.
            smpmToHesDict = meas.TryGetValue(descriptor, out var descriptorDict)
                ? descriptorDict
                : new Dictionary<DateTimeOffset, (double, MeasurementStatus)>();

            var localOffset = TimeZoneInfo.Local.BaseUtcOffset;
            // The number of remaining flags selects the energy field. Three left reads EneField1,
            // two reads EneField2, one reads EneField3, and none reads the total. For any other
            // count, nothing is stored for this packet.
            switch (GetRemainsTariffs(packet.TarField))
            {
                case 3:
                    // The timestamp is the current UTC time at insertion, not curTime. The
                    // dictionary is kept per descriptor, so packets for the same descriptor with
                    // equal timestamps overwrite each other.
                    smpmToHesDict[DateTimeOffset.UtcNow] =
                        (packet.EneField1, SmpmComm.GetMeasState(packet.ErrState));
                    break;
                case 2:
                    smpmToHesDict[DateTimeOffset.UtcNow] =
                        (packet.EneField2, SmpmComm.GetMeasState(packet.ErrState));
                    break;
                case 1:
                    smpmToHesDict[DateTimeOffset.UtcNow] =
                        (packet.EneField3, SmpmComm.GetMeasState(packet.ErrState));
                    break;
                case 0:
                    smpmToHesDict[DateTimeOffset.UtcNow] =
                        (packet.EneSumm, SmpmComm.GetMeasState(packet.ErrState));
                    break;
            }

            // Each descriptor keeps its own dictionary, holding only the values of its packets.
            meas[descriptor] = smpmToHesDict;
        }

        /// <summary>
        /// Selects map entries whose HES object is a measurement type with the descriptors' data
        /// type and one of their physical types. It always assigns the list and returns whether any
        /// entry matched. An empty descriptor set gives a null type and no physical types, so
        /// nothing matches.
        /// </summary>
        private bool GetSmpmObjectsByHesObject(IEnumerable<MeasurementDescriptor> descriptors, out List<HesSmpm> smpmObjects)
        {
            // The measurement type is taken from the first descriptor only. Callers pass
            // descriptors of one data type.
            var measType = descriptors.Select(s => s.DataType).FirstOrDefault();
            // physTypes is a lazy query, re-evaluated for every map entry the filter checks.
            var physTypes = descriptors.Select(s => s.PhysType);
            // Both filters check the HES object's type first, so the casts in the second filter
            // only see HesObjectMeasType entries.
            smpmObjects = _mapObjects
                .Where(s => s.HesObject is HesObjectMeasType)
                .Where(s => ((HesObjectMeasType)s.HesObject).MeasType == measType &&
                            (physTypes.Contains(((HesObjectMeasType)s.HesObject).PhysType)))
                .ToList();
            return smpmObjects.Any();
        }

        /// <summary>
        /// Joins the descriptors' text with ';' for log and exception messages. An empty set gives
        /// an empty string.
        /// </summary>
        private string GetMeasDescr(IEnumerable<MeasurementDescriptor> measDescriptors)
        {
            return string.Join(';', measDescriptors.Select(s => s.ToString()));
        }

        /// <summary>
        /// Filters map entries by data type and, when a period is given, also by the period's name.
        /// A null period returns every entry of that data type.
        /// </summary>
        private bool SmpmMeasObjectsByHes(string measType, ArchivePeriod? period, out List<HesSmpm> smpmHes)
        {
            var result = _mapObjects
                .Where(s => s.HesObject is HesObjectMeasType)
                .Where(s => ((HesObjectMeasType)s.HesObject).MeasType == measType);
            if (period.HasValue)
            {
                result = result
                    .Where(s => ((HesObjectMeasType)s.HesObject).Period == period.ToString());
            }
            smpmHes = result.ToList();
            return smpmHes.Any();
        }

        /// <summary>
        /// Sets the meter clock. It prepares a function request with add field 0, stamps it with
        /// the given time, runs an exchange with PrecondFrameVoid and checks the first answer
        /// packet. Every problem found in the answer, including a reported error code, leaves
        /// through the catch below as one generic UnsupportedDataException, so callers see the same
        /// message whatever went wrong.
        /// </summary>
        public async Task FuncSetTime(DateTime fUNC_SET_TIME_ARG_TIME, CancellationToken ct = default)
        {
            ushort addField = 0;
            // Request preparation takes no token, so only the exchange observes ct.
            await _smpm.GetDataRequestsForFunc(addField);
            await _smpm.SetDateTimeForFuncDataRequests(fUNC_SET_TIME_ARG_TIME);

            var answer = new List<object>();
            // The exchange runs outside the try block, so its own failures pass through unwrapped.
            // Only the response checks below are converted.
            await _smpm.SmpmExchange(SmpmPacketsDlId.PrecondFrameVoid, answer, ct);
            try
            {
                // Only the first answer is examined. Any further packets are ignored.
                var response = answer.FirstOrDefault();
                if (response is null)
                    throw new UnsupportedDataException("Возникла ошибка при получении ответа Smpm при установке времени счетчика", true);
                if (response is not SmpmUl8bNotUnbAnswer respPacket)
                {
                    throw new UnsupportedDataException($"Пришел ответ не того типа, ожидался {typeof(SmpmUl8bNotUnbAnswer).Name}", true);
                }

                // Error codes other than these three are treated as success.
                switch (respPacket.ErrCode)
                {
                    case Smpm8bUlNotUNBAnswerErrCode.GeneralErr:
                        throw new UnsupportedDataException($"Общая ошибка {respPacket.ErrCode}", true);
                    case Smpm8bUlNotUNBAnswerErrCode.MaxBufferErr:
                        throw new UnsupportedDataException($"Буфер ответа достиг максимума {respPacket.ErrCode}", true);
                    case Smpm8bUlNotUNBAnswerErrCode.NoCodeErr:
                        throw new UnsupportedDataException($"Такого кода нет {respPacket.ErrCode}", true);
                }
            }
            catch (Exception)
            {
                throw new UnsupportedDataException($"Возникла ошибка, не был получен ответ при запросе времени устройства", true);
            }
        }
        
        /// <summary>
        /// Switches the relay with the same steps and answer checks as FuncSetTime, using
        /// RelayPackVoid for the exchange. No cancellation token is passed to any call.
        /// </summary>
        public async Task FuncRelay(string relayOperation, string relayType)
        {
            // Only the two operation names below are accepted. Their add field selects on (1) or
            // off (0). relayType is not used.
            if (relayOperation == "FUNC_RELAY_TURN_ON")
                await _smpm.GetDataRequestsForFunc(0x0001);
            else if (relayOperation == "FUNC_RELAY_TURN_OFF")
                await _smpm.GetDataRequestsForFunc(0x0000);
            else
                throw new ArgumentException();
            // The relay request is stamped with the host's current time.
            await _smpm.SetDateTimeForFuncDataRequests(DateTime.Now);

            var answer = new List<object>();
            await _smpm.SmpmExchange(SmpmPacketsDlId.RelayPackVoid, answer);
            try
            {
                var response = answer.FirstOrDefault();
                if (response is null)
                    throw new UnsupportedDataException("Возникла ошибка при получении ответа Smpm", true);
                if (response is not SmpmUl8bNotUnbAnswer respPacket)
                {
                    throw new UnsupportedDataException($"Пришел овтет не того типа, ожидался {typeof(SmpmUl8bNotUnbAnswer).Name}", true);
                }

                // Codes not listed here fall through as success.
                switch (respPacket.ErrCode)
                {
                    case Smpm8bUlNotUNBAnswerErrCode.GeneralErr:
                        throw new UnsupportedDataException($"Общая ошибка {respPacket.ErrCode}", true);
                    case Smpm8bUlNotUNBAnswerErrCode.MaxBufferErr:
                        throw new UnsupportedDataException($"Буфер ответа достиг максимума {respPacket.ErrCode}", true);
                    case Smpm8bUlNotUNBAnswerErrCode.NoCodeErr:
                        throw new UnsupportedDataException($"Такого кода нет {respPacket.ErrCode}", true);
                }
            }
            catch (Exception)
            {
                // This catch also turns the specific error-code exceptions above into this single
                // message.
                throw new UnsupportedDataException("Возникла ошибка, не был получен ответ при переключении реле", true);
            }
        }

        /// <summary>
        /// Reads the meter clock, works out its offset from host time and, if the two differ,
        /// resets the meter to host time. A null shift leaves the clock alone.
        /// </summary>
        public async Task METHOD_CLOCK_SHIFT_TIME(CancellationToken cancellationToken = default)
        {
            var timeShift = await CalcTimeShift(cancellationToken);
            // Both clamps below assign the value to itself, so an out-of-range shift reaches the
            // overload unchanged and is rejected there.
            if (timeShift.HasValue)
            {
                if (timeShift > MaxTimeShift)
                    timeShift = timeShift.Value;
                if (timeShift < -MaxTimeShift)
                    timeShift = -timeShift.Value;
                await METHOD_CLOCK_SHIFT_TIME((short)timeShift, cancellationToken);
            }
        }

        /// <summary>
        /// Refuses offsets over the limit, does nothing for zero and otherwise rewrites the clock.
        /// </summary>
        private async Task METHOD_CLOCK_SHIFT_TIME(short timeShift, CancellationToken cancellationToken)
        {
            // The check runs before any device call, so a token that is already cancelled stops
            // the correction before the clock is touched.
            cancellationToken.ThrowIfCancellationRequested();
            // Shifts larger than MaxTimeShift (900 s) in either direction are refused, not
            // applied.
            if (Math.Abs(timeShift) > MaxTimeShift)
            {
                _runtime.LogWarning($"Для синхронизации времени максимальное значение отклонения {MaxTimeShift}с, реальное {timeShift}с");
                throw new CommandCantBeExecutedException($"Для синхронизации времени максимальное значение отклонения {MaxTimeShift}с, реальное {timeShift}с", true);
            }
            // A zero shift needs no write, so no request is sent.
            if (timeShift != 0)
            {
                // The clock is set to the host's current time, not adjusted by the computed shift.
                // A fresh token is passed, so cancellation is not observed from this point on.
                await FuncSetTime(DateTime.Now, new CancellationToken());
            }
        }

        /// <summary>
        /// Returns how far the meter clock lags host time, in whole seconds. The value is positive
        /// when the meter is behind and negative when it is ahead.
        /// </summary>
        private async Task<int?> CalcTimeShift(CancellationToken cancellationToken)
        {
            // Host time is taken just before and just after the read, so that the round trip can
            // be measured.
            var timeStartRead = DateTime.Now;
            var timeDevice = await ReadCurrentDeviceClockOffset(true, cancellationToken);
            var timeEndRead = DateTime.Now;
            // Half the round-trip time is taken as the delay until the meter's clock was sampled.
            var readingTotalSeconds = (int)((timeEndRead - timeStartRead).TotalSeconds/2);
            // For example, a 4 s round trip gives a 2 s delay. If the device time is start+12 s,
            // the difference is 10 s and the method returns -10.
            var differenceBetweenStartReadAndDeviceTime = (int)(timeDevice.DateTime - timeStartRead).TotalSeconds;
            // Each (int) cast truncates toward zero. A meter 0.8 s ahead with a 1.5 s round trip
            // gives 0 − 0 = 0, so no correction is made.
            var difference = differenceBetweenStartReadAndDeviceTime - readingTotalSeconds;
            return -difference;
        }

        /// <summary>
        /// Returns the result of ReadCurrentDeviceClock for the same token.
        /// </summary>
        private async Task<DateTimeOffset> ReadCurrentDeviceClockOffset(bool v, CancellationToken cancellationToken)
        {
            return await ReadCurrentDeviceClock(cancellationToken);
        }

        /// <summary>
        /// Asks the meter for its current-time packet. It sets CurrentTime as the only uplink id,
        /// prepares a function request stamped with host time and exchanges with
        /// AllProfilesGetIndicatedExt. The CurrRTC count of the first answer is then turned into a
        /// DateTimeOffset. The token is not passed to any of these calls.
        /// </summary>
        private async Task<DateTimeOffset> ReadCurrentDeviceClock(CancellationToken ct)
        {
            var id = SmpmPacketsUlId.CurrentTime;
            // Limits the request to the single current-time uplink packet.
            await _smpm.SetIds(new List<SmpmPacketsUlId>() { id });
            // The add field is 0 here, the same value the relay-off request uses. What it means
            // depends on the packet id set just above.
            await _smpm.GetDataRequestsForFunc(0x0000); //addField = 0
            var requests = new Dictionary<DateTime, List<RequestedPacket>>();
            await _smpm.SetDateTimeForFuncDataRequests(DateTime.Now);
            var answer = new List<object>();
            await _smpm.SmpmExchange(SmpmPacketsDlId.AllProfilesGetIndicatedExt, answer);
            // MinValue is never returned, because every path through the try block either assigns
            // a value or throws.
            var respData = DateTimeOffset.MinValue;
            try
            {
                // Only the first answer is used, and an empty answer list is reported as a missing
                // reply.
                var response = answer.FirstOrDefault();
                if (response is null)
                    throw new UnsupportedDataException("Возникла ошибка при получении ответа Smpm", true);
                // A packet of another type makes this cast throw. That is reported as a missing
                // answer.
                var respPacket = (SmpmUl16bMeterCondition)response;
                // The meter reports its clock as seconds since 2012-01-01. The value is read as
                // host local time at the base offset, without daylight saving.
                var epoch = new DateTime(2012, 1, 1);
                // CurrRTC = 86400 lands exactly one day after the epoch, with the host's base
                // offset attached whatever the season.
                respData = new DateTimeOffset(epoch.AddSeconds(respPacket.CurrRTC), TimeZoneInfo.Local.BaseUtcOffset);
            }
            catch (Exception)
            {
                throw new UnsupportedDataException($"Возникла ошибка, не был получен ответ при запросе времени устройства", true);
            }
            return respData;
        }

        public override Task<string> TryDetectMap(DeviceConfiguration deviceConfiguration, LibraryStoreBase<IProtocolLibrary> protocols, LibraryStoreBase<IChannelLibrary> channels, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }
    }
}
