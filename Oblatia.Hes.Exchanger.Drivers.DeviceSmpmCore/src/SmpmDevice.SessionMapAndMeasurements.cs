/*
 * Manages a session with an SMP-M meter and reads its states and measurements. StartSession picks
 * one of two start paths by channel kind. Each path builds a protocol map symbol from device type
 * and version and stores it in the device config. It then derives LibMapName and _version from
 * that symbol and loads map objects from XML into _mapObjects. Instant and interval reads look up
 * packet command ids in _mapObjects before sending through _smpm, and interval reads first check
 * the requested period against the device's ST_PROFILE_PERIOD state. Failures are mostly rewrapped
 * as UnsupportedDataException, while OperationCanceledException is rethrown as is.
 */
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Core.Model;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Classes;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Common;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Map;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore
{
    public partial class SmpmDevice : Device, Abstracts.ISmpmDevice
    {
        /// <summary>
        /// Returns an empty string for every input, since the switch has only the discard arm.
        /// </summary>
        private async Task<string> ReadActionsStrLimiter(string str, CancellationToken ct)
        {
            return str switch
            {
                _ => string.Empty
            };
        }

        /// <summary>
        /// Reads each named state in turn and keeps only those with a non-null value, in input
        /// order. A failing or null state is logged and skipped, so one bad state does not stop the
        /// rest.
        /// </summary>
        public override async Task<IEnumerable<KeyValuePair<string, string>>> ReadStates(IEnumerable<string> stateNames, CancellationToken cancellationToken = default)
        {
            List<KeyValuePair<string, string>> result = new();
            foreach (string stateName in stateNames)
            {
                try
                {
                    string? res = await ReadState(stateName, cancellationToken);
                    if (res != null)
                        result.Add(new(stateName, res));
                    else
                        _runtime.LogError(
                            $"При чтении состояния {stateName} возникла ошибка: значение - null", nameof(ReadStates));
                }
                catch (OperationCanceledException) { throw; }
                catch (Exception ex)
                {
                    _runtime.HandleException(ex, nameof(ReadStates));
                }
                // Checked after every state, including one that failed, so cancellation ends the
                // loop even when ReadState did not throw.
                cancellationToken.ThrowIfCancellationRequested();
            }
            return result;
        }

        /// <summary>
        /// Returns true or throws; it never returns false. The two helpers differ in whether the
        /// meter is asked for its type and version.
        /// </summary>
        public override async Task<bool> StartSession(CancellationToken cancellationToken)
        {
            {
                try
                {
                    string protocolVersion = string.Empty;
                    if (_smpm.IsUnbBSChannel())
                    {
                        protocolVersion = await StartSessionUnbBsChannel(cancellationToken);
                    }
                    else
                    {
                        protocolVersion = await StartSessionNotUnbBsChannel(cancellationToken);
                    }
                    // Each helper returns the map symbol, and an empty one is treated as a failed
                    // start.
                    if (string.IsNullOrEmpty(protocolVersion))
                    {
                        throw new UnsupportedDataException("Не удалось начать сессию с устройством");
                    }

                    return true;
                }
                catch (UnsupportedDataException e)
                {
                    // Only the message is kept, so the second constructor argument used where the
                    // channel fails to open is not passed on.
                    throw new UnsupportedDataException(e.Message ?? "");
                }
                catch (OperationCanceledException) { throw; }
                catch (Exception e)
                {
                    // Every other exception is reported as UnsupportedDataException carrying just
                    // its message.
                    throw new UnsupportedDataException(e.Message ?? "");
                }
            }
        }

        /// <summary>
        /// Starts without querying the meter: version "1" and type "CE207" are fixed, giving the
        /// symbol PROTO_MAP_SMP_M_CE207_V1. Here the channel is opened only after the map is
        /// loaded.
        /// </summary>
        private async Task<string> StartSessionUnbBsChannel(CancellationToken cancellationToken)
        {
            string protocolVersion = "1";
            if (string.IsNullOrWhiteSpace(protocolVersion))
            {
                throw new UnsupportedDeviceException($"Версия устройства {protocolVersion} не поддерживается");
            }

            string deviceType = "CE207";
            if (string.IsNullOrWhiteSpace(deviceType))
            {
                throw new UnsupportedDeviceException($"Некорректный тип устройства, считан {deviceType}");
            }

            string protocolMapSymbol = $"PROTO_MAP_SMP_M_{deviceType}_V{protocolVersion}";

            _deviceConfig.ProtocolMapSymbol = protocolMapSymbol;
            // LibMapName must be set before _version, which takes ProtoDeviceType from it, and
            // _version before LoadMapFromXml, which reads its firmware V0.
            LibMapName = new LibMapName(_deviceConfig.ProtocolMapSymbol);

            _version =
                new Classes.Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Classes.DeviceEmbeddedSoftwareVersion(protocolVersion, LibMapName.ProtoDeviceType, null, deviceType);

            LoadMapFromXml(_mapVersion);

            // попробуем открыть канал если не открыт:
            if (!_channel.IsOpen)
            {
                // Opened with a default token, so the session's cancellation token cannot cancel
                // this open.
                bool res = _channel.Open(default);
                if (!res)
                {
                    throw new UnsupportedDataException($"Не удалось открыть канал связи {res}", true);
                }
            }

            return protocolMapSymbol;
        }

        /// <summary>
        /// Opens the channel, asks the meter for its info, and builds the map symbol from the
        /// reported firmware version and device type.
        /// </summary>
        private async Task<string> StartSessionNotUnbBsChannel(CancellationToken cancellationToken)
        {
            // The channel is opened before the meter is asked for its info.
            if (!_channel.IsOpen && !_channel.Open(cancellationToken))
                throw new UnsupportedDataException("Не удалось открыть канал связи", true);
            // Sent only after the channel is open; a null reply aborts the session.
            SmpmUl16bMeterInfo? meterInfo = await GetMeterInfo(cancellationToken);
            if (meterInfo == null)
            {
                throw new UnsupportedDataException("Не удалось получить информацию о счетчике");
            }

            // The meter's SCSDv4 value, as text, becomes the V part of the map symbol.
            string protocolVersion = GetFirmwareVersion(meterInfo, cancellationToken);
            if (string.IsNullOrWhiteSpace(protocolVersion))
            {
                throw new UnsupportedDeviceException($"Версия устройства {protocolVersion} не поддерживается");
            }

            string deviceType = GetDeviceType(meterInfo);
            if (string.IsNullOrWhiteSpace(deviceType))
            {
                throw new UnsupportedDeviceException($"Некорректный тип устройства, считан {deviceType}");
            }

            // E.g. type CE207 with version 2 gives PROTO_MAP_SMP_M_CE207_V2, which selects the
            // library and XML map below.
            string protocolMapSymbol = $"PROTO_MAP_SMP_M_{deviceType}_V{protocolVersion}";

            _deviceConfig.ProtocolMapSymbol = protocolMapSymbol;
            LibMapName = new LibMapName(_deviceConfig.ProtocolMapSymbol);

            _version =
                new Classes.Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Classes.DeviceEmbeddedSoftwareVersion(protocolVersion, LibMapName.ProtoDeviceType, null, deviceType);

            // Map objects are appended to _mapObjects, which the measurement reads search for
            // packet ids.
            LoadMapFromXml(_mapVersion);

            // попробуем открыть канал если не открыт:
            if (!_channel.IsOpen)
            {
                // The channel was opened before the meter query, so this only reopens it if it
                // closed during the exchange.
                bool res = _channel.Open(default);
                if (!res)
                {
                    throw new UnsupportedDataException($"Не удалось открыть канал связи {res}", true);
                }
            }

            return protocolMapSymbol;
        }

        /// <summary>
        /// Asks _smpm for a single meter-info packet, passing the current local time.
        /// </summary>
        private async Task<SmpmUl16bMeterInfo?> GetMeterInfo(CancellationToken ct = default)
        {
            return await _smpm.SmpmGetOnePacket<SmpmUl16bMeterInfo>(DateTime.Now, ct);
        }

        private string GetFirmwareVersion(SmpmUl16bMeterInfo smpmMeterInfo, CancellationToken cancellationToken)
        {
            return smpmMeterInfo.SCSDv4.ToString();
        }

        /// <summary>
        /// Загрузить карту из XML
        /// </summary>
        private void LoadMapFromXml(SmpmHesVersion mapVersion)
        {
            // The XML map name is chosen from the firmware V0 of _version converted to a byte;
            // Convert.ToByte throws if the value does not fit. Objects are appended, so entries
            // from any earlier load remain.
            var mapObjects = LoadMapFromXml(LibMapName.LibFullPath, LibMapName.GetXmlMapName(Convert.ToByte(_version.Firmware.V0)));
            _mapObjects.AddRange(mapObjects);
        }

        private List<HesSmpm> LoadMapFromXml(string lib, string xmlPath)
        {
            return _map.LoadFromXml(lib, xmlPath);
        }

        /// <summary>
        /// Reads interval (profile) measurements for the given descriptors between dtStart and
        /// dtEnd in one _smpm request.
        /// </summary>
        private async Task<IEnumerable<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>> ReadMeasInterval(
            IEnumerable<MeasurementDescriptor> descriptors, Oblatia.Cloud.Primitives.Common.Enums.PeriodType period, uint periodValue,
            DateTime dtStart, DateTime dtEnd, CancellationToken ct)
        {
            List<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>> result = new();
            // Built before the try so the error log can name the requested descriptors.
            string measDecr = GetMeasDescr(descriptors);
            try
            {
                // The command id comes from the map first, then the period check runs against the
                // device. Either can throw before anything is requested.
                SmpmPacketsUlId intervalCmdId = await GetIntervalCmdId(descriptors, ct);

                await CheckProfileIntegrationInterval(period, periodValue, ct);

                var descriptorsInterval = descriptors.ToList();

                result = await _smpm.MeasInterval(measDecr, descriptorsInterval, intervalCmdId, dtStart, dtEnd, ct);
            }
            catch (UnsupportedDataException ex)
            {
                // Logged with the descriptor list, then rethrown with a prefix but without the
                // original's second constructor argument.
                _runtime.LogError($"При запросе измерений {measDecr} возникла ошибка {ex.Message}", nameof(ReadMeasInterval));
                throw new UnsupportedDataException("Не удалось запросить интервальные измерения " + ex.Message);
            }
            catch (OperationCanceledException) { throw; }
            catch (Exception e)
            {
                // Any other failure, such as an empty command id list, is reported the same way.
                throw new UnsupportedDataException("Не удалось запросить интервальные измерения " + e.Message);
            }
            return result;
        }

        /// <summary>
        /// Throws if the requested profile period differs from the period configured in the device.
        /// </summary>
        private async Task CheckProfileIntegrationInterval(Oblatia.Cloud.Primitives.Common.Enums.PeriodType period, uint periodValue,
            CancellationToken ct)
        {
            // A zero period value skips the check and costs no device read.
            if (periodValue == 0) return;
            var deviceCapturePeriod = await ReadState("ST_PROFILE_PERIOD", ct);
            // A missing or non-numeric device reply counts as 3600 seconds, so a request of 60
            // minutes or 1 hour then passes.
            uint realPeriod = uint.TryParse(deviceCapturePeriod, out uint period2)
                ? period2
                : 3600;
            // E.g. 15 minutes gives 900 and 1 day gives 86400 seconds. A period type outside the
            // five listed gives 0, which never matches a device period and so fails the check.
            uint requestCapturePeriod = GetPeriodValueSecods(period, periodValue);
            if (realPeriod != requestCapturePeriod)
            {
                string mes =
                    $"Запрошен период интегрирования {periodValue} {period}={requestCapturePeriod}, " +
                    $"в устройстве настроен {deviceCapturePeriod}";
                // The message shows the raw device value, not the 3600 default used in the
                // comparison.
                throw new UnsupportedDataException(mes, true);
            }
        }

        /// <summary>
        /// Converts a period to seconds; a null value gives 0.
        /// </summary>
        private uint GetPeriodValueSecods(Oblatia.Cloud.Primitives.Common.Enums.PeriodType period,
            uint? periodValue)
        {
            if (periodValue == null) return 0;
            var pv = periodValue.Value;
            return period switch
            {
                Oblatia.Cloud.Primitives.Common.Enums.PeriodType.PERIOD_TYPE_SECONDS => pv,
                Oblatia.Cloud.Primitives.Common.Enums.PeriodType.PERIOD_TYPE_MINUTES => pv * 60,
                // The interval descriptors ReadMeasurements takes give their period in minutes.
                Oblatia.Cloud.Primitives.Common.Enums.PeriodType.PT_FIXED => pv * 60,
                Oblatia.Cloud.Primitives.Common.Enums.PeriodType.PERIOD_TYPE_HOURS => pv * 60 * 60,
                Oblatia.Cloud.Primitives.Common.Enums.PeriodType.PERIOD_TYPE_DAYS => pv * 24 * 60 * 60,
                _ => 0
            };
        }

        /// <summary>
        /// Finds the DT_INTERVAL objects in the loaded map and returns the first of their packet
        /// command ids.
        /// </summary>
        private async Task<SmpmPacketsUlId> GetIntervalCmdId(
            IEnumerable<MeasurementDescriptor> descriptors, CancellationToken ct)
        {
            // находим все объекты DT_INTERVAL из карты:
            bool res = SmpmMeasObjectsByHes("DT_INTERVAL", null, out List<HesSmpm>? smpmMeasObjects);
            if (!res)
            {
                throw new UnsupportedDataException("Объект DT_INTERVAL не поддерживается", true);
            }

            // Only the first id from GetPacketsCmdIds is used; an empty result makes First throw
            // InvalidOperationException, which ReadMeasInterval turns into
            // UnsupportedDataException.
            var intervalPacketInfo = smpmMeasObjects.Select(x => x.SmpmObjectInfo).ToList();

            // определим идентификаторы SmpmPacketsUlId
            return GetPacketsCmdIds(intervalPacketInfo, ct).First();
        }

        /// <summary>
        /// Reads current (instant) values by sending the packets built from the descriptors and
        /// matching replies to the descriptors that have no period.
        /// </summary>
        private async Task<IEnumerable<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>>
            ReadMeasInstants(List<MeasurementDescriptor> descriptors, CancellationToken ct)
        {
            string measDecr = GetMeasDescr(descriptors);
            // Keeps descriptors whose period maps to PERIOD_TYPE_NONE through SmpmPeriod and that
            // have no PeriodValue.
            var instantDescriptors = descriptors.
                    Where(w => SmpmPeriod(w.Period) == Oblatia.Cloud.Primitives.Common.Enums.PeriodType.PERIOD_TYPE_NONE &&
                               !w.PeriodValue.HasValue)
                                    .ToList();
            if (instantDescriptors == null)
            {
                throw new UnsupportedDataException("Нет \"текущих\" дескрипторов", true);
            }

            // Packets are built from the full descriptor list, while the filtered instant list is
            // passed to _smpm with them.
            List<SmpmPacketInfo> packetsSendInfo = GetInstantSendInfo(descriptors, ct);
            List<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>> result = new();
            try
            {
                result = await _smpm.ReadMeasInstants(packetsSendInfo, instantDescriptors, ct);
            }
            catch (UnsupportedDataException ex)
            {
                _runtime.LogError($"При запросе измерений {measDecr} возникла ошибка {ex.Message}", nameof(ReadMeasInstants));
                throw new UnsupportedDataException("Не удалось запросить текущие измерения " + ex.Message);
            }
            catch (OperationCanceledException) { throw; }
            catch (Exception e)
            {
                throw new UnsupportedDataException("Не удалось запросить текущие измерения " + e.Message);
            }
            return result;
        }

        /// <summary>
        /// Builds the instant request packets, grouping descriptors by physical type and then into
        /// slices of at most three. Each slice gets one packet whose additional field merges those
        /// descriptors' tag bits.
        /// </summary>
        private List<SmpmPacketInfo> GetInstantSendInfo(
            List<MeasurementDescriptor> instantDescriptors, CancellationToken ct)
        {
            List<SmpmPacketInfo> result = new();
            // Only these four physical types are handled, in this order; descriptors with any
            // other PhysType produce no packet.
            var arrPt = new List<string>() { "PHT_WAI", "PHT_WAE", "PHT_WRI", "PHT_WRE", };
            foreach (string? physType in arrPt)
            {
                var pt = physType;
                var measDescrs = instantDescriptors.Where(x => x.PhysType == pt).ToList();
                if (measDescrs == null || measDescrs.Count == 0)
                {
                    continue;
                }
                // The id comes from the first descriptor of the group and is used for all packets
                // of that physical type.
                SmpmPacketsUlId intervalCmdId = GetInstantCmdId(measDescrs.First());
                if (intervalCmdId == 0)
                {
                    throw new UnsupportedDataException("Нет найденного по физ величине cmdId для текущих показаний", true);
                }
                ushort addField = 0;
                // по тарифу:
                for (int i = 0; i < measDescrs.Count;)
                {
                    // E.g. 7 descriptors give slices 0..3, 3..6 and 6..7, so three packets.
                    var mdT = measDescrs.Take(new Range(i, Math.Min(i + 3, measDescrs.Count))).ToList();
                    addField = 0;
                    foreach (var descriptor in mdT)
                    {
                        ushort mAddField = _smpm.GetInstantAddField(descriptor.Tags);
                        // OR-ing merges up to three descriptors' bit masks into the one packet.
                        addField |= mAddField;
                    }
                    result.Add(new SmpmPacketInfo(intervalCmdId, addField));
                    i += mdT.Count;
                }
            }

            return result;
        }

        /// <summary>
        /// Получить Packets cmdId по дескриптору MeasurementDescriptor текущих значений
        /// </summary>
        /// <param name="descriptor"></param>
        /// <returns></returns>
        /// <exception cref="UnsupportedDataException"></exception>
        private SmpmPacketsUlId GetInstantCmdId(MeasurementDescriptor descriptor)
        {
            // The descriptor's DataType is compared with the map object's MeasType, and the first
            // map object matching that and PhysType wins.
            string measType = descriptor.DataType;
            string physType = descriptor.PhysType;
            var mapObject = _mapObjects
                .Where(s => s.HesObject is HesObjectMeasType)
                .Where(s =>
                    ((HesObjectMeasType)s.HesObject).MeasType == measType &&
                    physType == ((HesObjectMeasType)s.HesObject).PhysType)
                .FirstOrDefault();

            if (mapObject == null)
            {
                throw new UnsupportedDataException("Не удалось найти id пакета для текущих значений", true);
            }
            return mapObject.SmpmObjectInfo.Id;
        }

        /// <summary>
        /// The first set flag is cleared and its tariff returned; e.g. flags at 1 and 4 give "T2"
        /// and leave 4 set for the next call. No set flag, or an index above 7, gives "T0". The
        /// caller's array is changed.
        /// </summary>
        private static string GetDescriptorTariffFromCurrentEnergyField(bool[] tarField)
        {
            string tariff = "T0";
            for (int flagIndex = 0; flagIndex < tarField.Length; flagIndex++)
            {
                if (tarField[flagIndex])
                {
                    tarField[flagIndex] = false;
                    tariff = flagIndex switch
                    {
                        0 => "T1",
                        1 => "T2",
                        2 => "T3",
                        3 => "T4",
                        4 => "T5",
                        5 => "T6",
                        6 => "T7",
                        7 => "T8",
                        _ => "T0"
                    };
                    break;
                }
            }
            return tariff;
        }

        /// <summary>
        /// Counts the flags still set; e.g. with flags 1 and 4 set, one call to
        /// GetDescriptorTariffFromCurrentEnergyField leaves this returning 1.
        /// </summary>
        private static int GetRemainsTariffs(bool[] tarField)
        {
            int ret = 0;
            foreach (bool t in tarField)
            {
                if (t)
                {
                    ret++;
                }
            }
            return ret;
        }

        /// <summary>
        /// Joins descriptor texts with ';' for log and error messages; an empty list gives an empty
        /// string and a null ToString result an empty item.
        /// </summary>
        private string GetMeasDescr(IEnumerable<MeasurementDescriptor> measDescriptors)
        {
            return string.Join(';', measDescriptors.Select(s => s.ToString() ?? ""));
        }
    }
}
