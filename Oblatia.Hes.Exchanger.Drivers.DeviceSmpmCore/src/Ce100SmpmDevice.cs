/*
 * Implements a device driver for CE100-family meters on the SMP-M protocol. Init builds the
 * channel, the protocol and an SmpmComm from the device configuration, and must run before any
 * session call. StartSession, or TryDetectMap for detection, works out a protocol map symbol,
 * loads the matching XML map into _mapObjects and opens the channel. ReadMeasurements groups
 * descriptors by data type and looks up packet ids in that loaded map. It builds one
 * SmpmPacketInfo per request and hands the batch to SmpmComm, which does the exchange and returns
 * the measurements.
 */
using Oblatia.Cloud.DuckTyping;
using Oblatia.Cloud.Primitives.Common.Enums;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Core.Model;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Classes.Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Classes;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Abstracts;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Classes;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Common;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Map;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink;
using System.Runtime.InteropServices;


namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore
{
    /// <summary>
    /// <see cref="IHesExchanger"/> для устройств СЕ100 с протоколом СМП802 и СМП251
    /// </summary>
    public class Ce100SmpmDevice : Device, ISmpmDevice
    {
        /// <summary>
        /// Device type codes compared against the SCSDv2 field of the meter info packet in
        /// GetDeviceType.
        /// </summary>
        public const ushort Ce207UnbDeviceTypeNumber = 12070;
        public const ushort Ce307UnbDeviceTypeNumber = 13070;

        private SmpmComm _smpm;
        DeviceConfiguration _deviceConfig;
        Protocol _libProtocol;
        Channel _channel;
        string _deviceType;

        SmpmHesMap _map;
        /// <summary>
        /// Map entries loaded by LoadMapFromXml during session start. GetInstantCmdId and
        /// GetParameterCmdId search only this list, so before a session has started every id lookup
        /// finds nothing and throws. Loads append, and lookups take the first match.
        /// </summary>
        private readonly List<HesSmpm> _mapObjects = [];
        DeviceEmbeddedSoftwareVersion _version;
        internal Classes.LibMapName LibMapName;
        string _protoMapSymbol;
        private SmpmHesVersion _mapVersion;

        /// <summary>
        /// Инициализирует объект типа <see cref="Ce100SmpmDevice"/>
        /// </summary>
        public Ce100SmpmDevice(Runtime runtime) : base(runtime)
        {
            // Fixed type used for the converter set up in Init and for the map symbol on the UNB
            // base-station path.
            _deviceType = "CE100";
            _map = new(_runtime);
        }

        /// <inheritdoc/>
        public override async Task CompleteSession()
        {
            // Closes the channel only when it is open, so a second call does nothing.
            if (_channel.IsOpen)
            {
                _channel.Close();
            }
        }

        /// <summary>
        /// Аналогичный метод в <see cref="SmpmParentDevice"/>, используется до создания объекта <see cref="SmpmComm"/>
        /// </summary>
        /// <param name="smpmMeterInfo"></param>
        /// <returns></returns>
        public string GetDeviceType(SmpmUl16bMeterInfo smpmMeterInfo)
        {
            // Maps the meter's type code to a model name: 12070 gives "CE207", 13070 gives
            // "CE307", and any other code gives an empty string. Session start treats the empty
            // string as an unsupported device.
            return smpmMeterInfo.SCSDv2 switch
            {
                Ce207UnbDeviceTypeNumber => "CE207",
                Ce307UnbDeviceTypeNumber => "CE307",
                _ => string.Empty,
            };
        }

        /// <summary>
        /// Exposes the map loader whose LoadFromXml fills _mapObjects.
        /// </summary>
        SmpmHesMap ISmpmDevice.Map => _map;
        Classes.LibMapName ISmpmDevice.LibMapName => throw new NotImplementedException();

        /// <inheritdoc/>
        public override async Task Init(DeviceConfiguration deviceConfiguration,
            LibraryStoreBase<IProtocolLibrary> protocols,
            LibraryStoreBase<IChannelLibrary> channels)
        {
            var chLib = channels[deviceConfiguration.ChannelSymbol];
            // For the UNB base-station channel the device id is written into the channel config
            // before CreateChannel reads it, so the order of these steps matters.
            if (deviceConfiguration.ChannelSymbol == "CHAN_TYPE_TCP_UNBBS")
            {
                deviceConfiguration.ChannelConfig["CHAN_TYPE_TCP_UNBBS_OP_DEVICE_ID"] =
                    deviceConfiguration.DeviceId.ToString();
            }
            _channel = chLib.GetChannelFactory().CreateChannel(deviceConfiguration.ChannelConfig);

            var protoLib = protocols[deviceConfiguration.ProtocolSymbol];
            _libProtocol = protoLib.GetProtocolFactory().CreateProtocol(deviceConfiguration.ProtocolConfig);
            _protoMapSymbol = deviceConfiguration.ProtocolMapSymbol;
            _deviceConfig = deviceConfiguration;
            // The protocol object is duck-typed to ISmpmProtocol and wrapped together with the
            // channel in SmpmComm, which every later read goes through.
            var smpm = _libProtocol.As<ISmpmProtocol>();
            _smpm = new SmpmComm(smpm, _channel, _deviceConfig.ProtocolConfig, _runtime);
            _smpm.InitSmpmConverter(_deviceType);
        }

        /// <inheritdoc/>
        public override Task<TimestampSequence<Event>> ReadEvents(string eventType,
            CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc/>
        public override Task<TimestampSequence<Event>> ReadEvents(string eventType, int index = 0,
            CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc/>
        public override Task<TimestampSequence<Event>> ReadEvents(string eventType, DateTime dtStart,
            DateTime dtEnd, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc/>
        [Obsolete("Метод устарел")]
        public override Task<TimestampSequence<Measurement>> ReadMeasurement(
            MeasurementDescriptor measurementDescriptor, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc/>
        public override Task<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>[]>
            ReadMeasurements(IEnumerable<MeasurementDescriptor> measurementDescriptor,
            CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc/>
        public override Task<TimestampSequence<Measurement>> ReadMeasurements(
            MeasurementDescriptor measurementDescriptor, int index = 0, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc/>
        [Obsolete("Метод устарел")]
        public override async Task<TimestampSequence<Measurement>> ReadMeasurements(
            MeasurementDescriptor measurementDescriptor, DateTime dtStart, DateTime dtEnd,
            CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc cref="ISmpmDevice.GetPacketsCmdIds"/>
        public List<SmpmPacketsUlId> GetPacketsCmdIds(IEnumerable<SmpmObjectInfo> smpmObjectInfos, CancellationToken ct = default)
        {
            // Null entries become id 0, so a null entry and an entry whose Id is 0 both make the
            // whole call throw. Otherwise the ids come back in input order.
            var packetIds = smpmObjectInfos.Select(x => x == null ? 0 : x.Id).ToList();
            if (packetIds.Contains(0))
                throw new UnsupportedDataException("Возникла ошибка при получении id команд", true);

            return packetIds;
        }

        /// <inheritdoc/>
        public override async Task<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>[]>
            ReadMeasurements(IEnumerable<MeasurementDescriptor> measurementDescriptor,
            DateTime dtStart, DateTime dtEnd, CancellationToken cancellationToken = default)
        {
            var localZone = TimeZoneInfo.Local;
            var start = TimeZoneInfo.ConvertTimeFromUtc(dtStart, localZone);
            var end = TimeZoneInfo.ConvertTimeFromUtc(dtEnd, localZone);

            var result = new List<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>();
            // Each distinct DataType is handled once with all of its descriptors. Any type other
            // than DT_CURRENT and DT_PARAMETERS throws, which discards results already gathered
            // for earlier types.
            var dataTypes = measurementDescriptor.Select(s => s.DataType).Distinct().ToList();
            foreach (var dt in dataTypes)
            {
                var descriptors = measurementDescriptor.Where(w => w.DataType == dt).ToList();
                switch (dt)
                {
                    case "DT_CURRENT":
                        {
                            var res = await ReadMeasInstants(descriptors, cancellationToken);
                            if (res != null)
                            {
                                result.AddRange(res);
                            }

                            break;
                        }

                    case "DT_PARAMETERS":
                        {
                            var res = await ReadMeasParameters(descriptors, cancellationToken);
                            if (res != null)
                            {
                                result.AddRange(res);
                            }

                            break;
                        }

                    default:
                        throw new NotImplementedException($"Чтение измерений типа {dt} не поддерживается");
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Builds the packet list for parameter descriptors and lets SmpmComm read them. An
        /// UnsupportedDataException is logged together with the descriptor list before it is
        /// rewrapped. Other failures are rewrapped without a log, and cancellation passes through
        /// unchanged.
        /// </summary>
        private async Task<IEnumerable<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>>
            ReadMeasParameters(List<MeasurementDescriptor> parametersDescriptors, CancellationToken ct)
        {
            var parametersSendInfo = GetParametersSendInfo(parametersDescriptors, ct);

            var parametersReceivedInfo = new List<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>();
            try
            {
                parametersReceivedInfo = await _smpm.ReadMeasParameters(parametersSendInfo, parametersDescriptors, ct);
            }
            catch (UnsupportedDataException ex)
            {
                _runtime.LogError($"При запросе измерений {GetMeasDescr(parametersDescriptors)} возникла ошибка {ex.Message}");
                throw new UnsupportedDataException("Не удалось запросить параметры сети " + ex.Message, false);
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                throw new UnsupportedDataException("Не удалось запросить параметры сети " + ex.Message, false);
            }

            return parametersReceivedInfo;
        }

        private SmpmPacketsUlId GetParameterCmdId(MeasurementDescriptor descriptor, CancellationToken ct = default)
        {
            // Candidates are map entries of measurement type DT_PARAMETERS. They are then narrowed
            // by period and by physical type only when the descriptor sets those fields.
            var parameterDescriptor = _mapObjects
                .Where(s => s.HesObject is HesObjectMeasType)
                .Where(s => ((HesObjectMeasType)s.HesObject).MeasType == "DT_PARAMETERS");

            if (descriptor.PeriodValue != null)
            {
                // The period is compared as text, so the map's Period string must equal
                // PeriodValue.ToString().
                parameterDescriptor = parameterDescriptor.Where(s => ((HesObjectMeasType)s.HesObject).Period == descriptor.PeriodValue.ToString());
            }

            if (descriptor.PhysType != null)
            {
                parameterDescriptor = parameterDescriptor.Where(s => ((HesObjectMeasType)s.HesObject).PhysType == descriptor.PhysType);
            }

            // The first remaining entry wins. If nothing matches, the method throws instead of
            // returning 0.
            var parameterId = parameterDescriptor.FirstOrDefault();

            if (parameterId == null)
            {
                throw new UnsupportedDataException($"Не удалось найти id пакета для текущих значений", true);
            }

            return parameterId.SmpmObjectInfo.Id;
        }

        /// <summary>
        /// Power quantities that share one parameter packet id and get a bit each in the UL501 add
        /// field.
        /// </summary>
        private static readonly List<string> instantPowerPHTs = ["PHT_p_abs", "PHT_pI", "PHT_pE",
                "PHT_q_abs", "PHT_qI", "PHT_qE"];
        /// <summary>
        /// Network quantities requested together through a single packet with a fixed id.
        /// </summary>
        private static readonly List<string> paramsPHTs = ["PHT_I", "PHT_U", "PHT_cos", "PHT_f"];
        private List<SmpmPacketInfo> GetParametersSendInfo(List<MeasurementDescriptor> descriptors, CancellationToken ct)
        {
            var instantSendInfos = new List<SmpmPacketInfo>();

            // Descriptors are grouped by PhysType. A group whose type is in neither list produces
            // no packet.
            var phtDescr = descriptors.GroupBy(d => d.PhysType);

            var instantDescr = phtDescr.Where(d => instantPowerPHTs.Contains(d.Key));

            if (instantDescr.Any())
            {
                phtDescr = phtDescr.Except(instantDescr);

                var descriptorsSorted = instantDescr.SelectMany(group => group);
                // The command id comes from the first power descriptor, so all power descriptors
                // share one packet id. A map entry whose Id is 0 is rejected just below.
                var instantCmdId = GetParameterCmdId(descriptorsSorted.First(), ct);

                if (instantCmdId == 0)
                {
                    throw new UnsupportedDataException($"Нет найденного по физ величине cmdId для текущих показаний", true);
                }

                var counter = descriptorsSorted.Count();

                for (int i = 0; i < counter; i += 1)
                {
                    // The range i..min(i+1, counter) always holds exactly one descriptor, and the
                    // later i += Count - 1 adds nothing. Each power descriptor therefore gets its
                    // own SmpmPacketInfo. For example, PHT_pI and PHT_qE give two packets with the
                    // same id, each carrying the UL501 bits of its own quantity.
                    var id = descriptorsSorted.Take(i..Math.Min((i + 1), counter)).ToList();

                    ushort bitFieldValue = 0;
                    foreach (var d in id)
                    {
                        bitFieldValue |= _smpm.GetUL501AddField(d.PhysType);
                    }

                    instantSendInfos.Add(new SmpmPacketInfo(instantCmdId, bitFieldValue));
                    i += id.Count - 1;
                }
            }


            var paramsDescr = phtDescr.Where(d => paramsPHTs.Contains(d.Key));

            // However many of PHT_I, PHT_U, PHT_cos and PHT_f are asked for, only one packet with
            // a zero add field is added, after the power packets.
            if (paramsDescr.Any())
            {
                phtDescr = phtDescr.Except(paramsDescr);

                var instantCmdId = (SmpmPacketsUlId)0x1F6;

                instantSendInfos.Add(new SmpmPacketInfo(instantCmdId, 0));
            }

            return instantSendInfos;
        }

        /// <inheritdoc/>
        public override async Task<string> ReadState(string stateName,
            CancellationToken ct = default)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc/>
        public override async Task<IEnumerable<KeyValuePair<string, string>>> ReadStates(
            IEnumerable<string> stateNames, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc/>
        public override async Task<bool> StartSession(CancellationToken cancellationToken)
        {
            // Picks the session path by channel type. The call either returns true or throws:
            // every failure except cancellation, UnsupportedDeviceException included, reaches the
            // caller as UnsupportedDataException with its original message.
            try
            {
                var protocolMapSymbol = string.Empty;
                if (_smpm.IsUnbBSChannel())
                {
                    protocolMapSymbol = await StartSessionUnbBsChannel(cancellationToken);
                }
                else
                {
                    protocolMapSymbol = await StartSessionNotUnbBsChannel(cancellationToken);
                }

                // An empty map symbol counts as a failed session start.
                if (string.IsNullOrEmpty(protocolMapSymbol))
                {
                    throw new UnsupportedDataException($"Не удалось начать сессию с устройством", false);
                }

                return true;
            }
            catch (UnsupportedDataException ex)
            {
                throw new UnsupportedDataException(ex.Message ?? "", false);
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                throw new UnsupportedDataException(ex.Message ?? "", false);
            }
        }

        /// <summary>
        /// Does no exchange and only reports success.
        /// </summary>
        public override async Task<bool> StartSessionBasic(CancellationToken cancellationToken)
        {
            return await Task.FromResult(true);
        }

        /// <summary>
        /// On the UNB base-station channel the meter is not queried. The type comes from the
        /// constructor ("CE100") and the version is fixed at "1", which gives the map symbol
        /// "PROTO_MAP_SMP_M_CE100_V1". The channel opens only after the map has loaded.
        /// </summary>
        private async Task<string> StartSessionUnbBsChannel(CancellationToken cancellationToken)
        {
            var version = "1";
            if (string.IsNullOrWhiteSpace(version))
                throw new UnsupportedDeviceException($"Версия устройства {version} не поддерживается");

            var deviceType = _deviceType;
            if (string.IsNullOrWhiteSpace(deviceType))
                throw new UnsupportedDeviceException($"Некорректный тип устройства, считан {deviceType}");

            var protocolMapSymbol = $"PROTO_MAP_SMP_M_{deviceType}_V{version}";
            // The symbol is written back into the configuration object that Init received, so the
            // caller sees the map that was chosen.
            _deviceConfig.ProtocolMapSymbol = protocolMapSymbol;
            LibMapName = new Classes.LibMapName(_deviceConfig.ProtocolMapSymbol);
            _version = new DeviceEmbeddedSoftwareVersion(version, LibMapName.ProtoDeviceType, null, deviceType);
            LoadMapFromXml(_mapVersion);

            if (!_channel.IsOpen)
            {
                var opened = _channel.Open();
                if (!opened)
                {
                    throw new UnsupportedDataException($"Не удалось открыть канал связи {opened}", true);
                }
            }

            return protocolMapSymbol;
        }

        private async Task<string> StartSessionNotUnbBsChannel(CancellationToken cancellationToken)
        {
            // The channel is opened before the meter is asked for its info.
            if (!_channel.IsOpen && !_channel.Open(cancellationToken))
                throw new UnsupportedDataException("Не удалось открыть канал связи", true);
            // Reads one SmpmUl16bMeterInfo packet through SmpmComm. A null result ends the session
            // start.
            var smpmMeterInfo = await GetMeterInfo(cancellationToken);
            if (smpmMeterInfo == null)
            {
                throw new UnsupportedDataException("Не удалось получить информацию о счетчике", false);
            }

            // The firmware version is the text of SCSDv4, and the model comes from SCSDv2. For
            // example, SCSDv2 = 12070 and SCSDv4 = 3 give "PROTO_MAP_SMP_M_CE207_V3".
            var version = GetFirmwareVersion(smpmMeterInfo, cancellationToken);
            if (string.IsNullOrWhiteSpace(version))
                throw new UnsupportedDeviceException($"Версия устройства {version} не поддерживается");

            var deviceType = GetDeviceType(smpmMeterInfo);
            if (string.IsNullOrWhiteSpace(deviceType))
                throw new UnsupportedDeviceException($"Некорректный тип устройства, считан {deviceType}");

            var protocolMapSymbol = $"PROTO_MAP_SMP_M_{deviceType}_V{version}";
            _deviceConfig.ProtocolMapSymbol = protocolMapSymbol;
            LibMapName = new Classes.LibMapName(_deviceConfig.ProtocolMapSymbol);
            // The version object built here supplies the firmware value that LoadMapFromXml uses
            // to choose the XML file, so it must be set before the map loads.
            _version = new DeviceEmbeddedSoftwareVersion(version, LibMapName.ProtoDeviceType, null, deviceType);
            LoadMapFromXml(_mapVersion);

            // If the channel was closed during the meter exchange, it is opened again here.
            if (!_channel.IsOpen)
            {
                var opened = _channel.Open();
                if (!opened)
                {
                    throw new UnsupportedDataException($"Не удалось открыть канал связи {opened}", true);
                }
            }

            return protocolMapSymbol;
        }

        private async Task<SmpmUl16bMeterInfo?> GetMeterInfo(CancellationToken ct = default)
        {
            return await _smpm.SmpmGetOnePacket<SmpmUl16bMeterInfo>(DateTime.Now, 0, ct);
        }

        private string GetFirmwareVersion(SmpmUl16bMeterInfo smpmMeterInfo, CancellationToken cancellationToken)
        {
            return smpmMeterInfo.SCSDv4.ToString();
        }

        private void LoadMapFromXml(SmpmHesVersion mapVersion)
        {
            // The XML map file is named from the library map name and the firmware V0 value.
            // Convert.ToByte fails when that value is outside 0–255.
            var map = LoadMapFromXml(LibMapName.LibFullPath, LibMapName.GetXmlMapName(Convert.ToByte(_version.Firmware.V0)));
            _mapObjects.AddRange(map);
        }

        private List<HesSmpm> LoadMapFromXml(string lib, string xmlPath)
        {
            return _map.LoadFromXml(lib, xmlPath);
        }


        private async Task<IEnumerable<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>>
            ReadMeasInstants(List<MeasurementDescriptor> descriptors, CancellationToken ct)
        {
            // Only descriptors with period P0 (or what the pages send for it: Instant, and Days from
            // the CE100 current page's MainPartInDays) and no period value count as instant
            // readings. ToList never returns null, so an empty selection passes through here.
            var instantDescriptors = descriptors.Where(w => w.Period is PeriodType.P0 or PeriodType.Instant or PeriodType.Days &&
                w.PeriodValue == null)
            .ToList();
            if (instantDescriptors == null)
            {
                throw new UnsupportedDataException("Нет \"текущих\" дескрипторов", true);
            }

            // The send list is built from the descriptor list passed to this method. SmpmComm then
            // gets both the send list and the filtered instant descriptors.
            var instantSendInfos = GetInstantSendInfo(descriptors, ct);

            var measReceivedInfo = new List<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>();
            try
            {
                measReceivedInfo = await _smpm.ReadMeasInstants(instantSendInfos, instantDescriptors, ct);
            }
            catch (UnsupportedDataException ex)
            {
                // Only UnsupportedDataException is logged with the descriptor list before it is
                // rewrapped. Other non-cancellation errors are rewrapped without a log.
                _runtime.LogError($"При запросе измерений {GetMeasDescr(descriptors)} возникла ошибка {ex.Message}");
                throw new UnsupportedDataException("Не удалось запросить текущие измерения " + ex.Message, false);
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                throw new UnsupportedDataException("Не удалось запросить текущие измерения " + ex.Message, false);
            }

            return measReceivedInfo;
        }

        private List<SmpmPacketInfo> GetInstantSendInfo(List<MeasurementDescriptor> instantDescriptors, CancellationToken ct)
        {
            var instantSendInfos = new List<SmpmPacketInfo>();
            // Only these six energy quantities produce packets, in this fixed order. Descriptors
            // with any other PhysType are skipped.
            foreach (var physType in new List<string> { "PHT_WA_abs", "PHT_WR_abs", "PHT_WAI", "PHT_WAE", "PHT_WRI", "PHT_WRE" })
            {
                var instantDescr = instantDescriptors.Where(x => x.PhysType == physType).ToList();

                if (instantDescr == null || !instantDescr.Any())
                {
                    continue;
                }

                // One command id per physical type, taken from the first descriptor of that type.
                // A map entry whose Id is 0 is rejected below.
                var instantCmdId = GetInstantCmdId(instantDescr.First());

                if (instantCmdId == 0)
                {
                    throw new UnsupportedDataException($"Нет найденного по физ величине cmdId для текущих показаний", true);
                }

                var counter = instantDescr.Count;
                for (int i = 0; i < counter; i += 1)
                {
                    // As in GetParametersSendInfo, each range holds one descriptor, so every
                    // descriptor becomes its own packet. For example, two PHT_WAI descriptors with
                    // different Tags give two packets with the same id, each carrying its own
                    // UL500 bits built from Tags and PhysType.
                    var id = instantDescr.Take(i..Math.Min((i + 1), counter)).ToList();

                    ushort bitFieldValue = 0;
                    foreach (var d in id)
                    {
                        bitFieldValue |= _smpm.GetUL500AddField(d.Tags, d.PhysType);
                    }

                    instantSendInfos.Add(new SmpmPacketInfo(instantCmdId, bitFieldValue));
                    i += id.Count - 1;
                }
            }
            return instantSendInfos;
        }

        private SmpmPacketsUlId GetInstantCmdId(MeasurementDescriptor descriptor)
        {
            var measType = descriptor.DataType;
            var physType = descriptor.PhysType;

            // A map entry must match both the descriptor's DataType and its PhysType. The first
            // match is used.
            var instantId = _mapObjects
                .Where(s => s.HesObject is HesObjectMeasType)
                .Where(s => ((HesObjectMeasType)s.HesObject).MeasType == measType &&
                    physType == (((HesObjectMeasType)s.HesObject)).PhysType).FirstOrDefault();


            if (instantId == null)
            {
                throw new UnsupportedDataException($"Не удалось найти id пакета для текущих значений", true);
            }

            return instantId.SmpmObjectInfo.Id;
        }

        private string GetMeasDescr(IEnumerable<MeasurementDescriptor> measDescriptors)
        {
            // Descriptors are joined with ';' for log messages, and a null ToString becomes an
            // empty segment.
            return string.Join(';', measDescriptors.Select(s => s.ToString() ?? ""));
        }

        public override async Task<string>
            TryDetectMap(DeviceConfiguration deviceConfiguration, LibraryStoreBase<Core.Abstractions.IProtocolLibrary> protocols,
            LibraryStoreBase<Core.Abstractions.IChannelLibrary> channels, CancellationToken cancellationToken = default)
        {
            // Runs the full meter query and map load of the non-base-station path, so Init must
            // already have created _channel and _smpm. The session is then closed, and an error
            // while closing is only logged, so the detected symbol is still returned.
            var protocolMapSymbol = await StartSessionNotUnbBsChannel(cancellationToken);

            try
            {
                await CompleteSessionBasic(cancellationToken);
            }
            catch (Exception ex)
            {
                _runtime.LogError("Возникла ошибка при завершении сеанса " + ex.Message);
            }

            return protocolMapSymbol;
        }

        /// <inheritdoc/>
        public override Task<bool> WriteState(string stateName, object value, CancellationToken ct = default)
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc/>
        public override Task WriteState(IEnumerable<(string, string)> states, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }
    }
}
