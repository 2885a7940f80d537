/*
 * Drives an SMP-M metering device for the exchanger. Init picks a channel and a protocol from the
 * supplied library stores by the configuration's symbols and wraps both in an SmpmComm, and every
 * read that returns data later goes through that SmpmComm. Before each exchange the code turns UTC
 * ranges into local time and finds SMP-M packet ids through the map lookups
 * (SmpmEventObjectsByHes, SmpmMeasObjectsByHes and the _mapObjects list). Measurement reads are
 * split by data type: interval and integral descriptors are grouped by their SMP-M period, while
 * current and parameter descriptors are passed on as whole lists. Init must run before any read or
 * CompleteSession, because those rely on the channel and SmpmComm it creates.
 */
using Oblatia.Cloud.DuckTyping;
using Oblatia.Cloud.Primitives.Common.Enums;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Core.Model;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Abstracts;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Classes;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Classes.Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Classes;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Common;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Map;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore;

public partial class SmpmDevice : Device, ISmpmDevice
{
    /// <summary>
    /// Set only by Init, so a read that reaches it before Init fails with a NullReferenceException.
    /// </summary>
    private SmpmComm _smpm;
    private DeviceConfiguration _deviceConfig;
    private Protocol _libProtocol;
    private Channel _channel;
    private string _deviceType;
    private SmpmHesMap _map;
    private DeviceEmbeddedSoftwareVersion _version;
    private string _protoMapSymbol;
    private SmpmHesVersion _mapVersion;

    private const short MaxTimeShift = 900;

    /// <summary>
    /// Values of the meter info's SCSDv2 field that GetDeviceType turns into device names.
    /// </summary>
    public const ushort Ce207UnbDeviceTypeNumber = 12070;
    public const ushort Ce307UnbDeviceTypeNumber = 13070;


    internal LibMapName LibMapName;
    LibMapName ISmpmDevice.LibMapName => throw new NotImplementedException();
    /// <summary>
    /// Returns the map built in the constructor, so it is available even before Init.
    /// </summary>
    SmpmHesMap ISmpmDevice.Map => _map;





    /// <summary>
    /// Close is called only while the channel is open, so a second call, or a call on a channel
    /// that was never opened, makes no exchange. _channel must already be set by Init.
    /// </summary>
    public override async Task CompleteSession()
    {
        if (_channel.IsOpen)
            _channel.Close();
    }


    /// <summary>
    /// An unknown number gives an empty string rather than an exception. For example, SCSDv2 =
    /// 13070 yields "CE307" and 12345 yields "", so callers must check for an empty result.
    /// </summary>
    public string GetDeviceType(SmpmUl16bMeterInfo smpmMeterInfo)
    {
        var tp = smpmMeterInfo.SCSDv2;
        return tp switch
        {
            Ce207UnbDeviceTypeNumber => "CE207",
            Ce307UnbDeviceTypeNumber => "CE307",
            _ => string.Empty
        };
    }

    /// <summary>
    /// GetEventCmdId searches this list by event name and skips entries whose HesObject is not a
    /// HesObjectEventType.
    /// </summary>
    private readonly List<HesSmpm> _mapObjects = [];

    /// <summary>
    /// The device type string is kept here and later passed to InitSmpmConverter in Init.
    /// </summary>
    public SmpmDevice(Runtime runtime, string deviceType) : base(runtime)
    {
        _deviceType = deviceType;
        _map = new SmpmHesMap(_runtime);
    }


    /// <summary>
    /// Both stores must be non-null and must hold the configuration's channel and protocol symbols.
    /// A null store causes a NullReferenceException despite the null-forgiving operator.
    /// </summary>
    public override async Task Init(DeviceConfiguration deviceConfiguration, LibraryStoreBase<IProtocolLibrary> protocols, LibraryStoreBase<IChannelLibrary>? channels)
    {
        var lib = channels![deviceConfiguration.ChannelSymbol];
        _channel = lib.GetChannelFactory().CreateChannel(deviceConfiguration.ChannelConfig);

        var library = protocols![deviceConfiguration.ProtocolSymbol];
        _libProtocol = library.GetProtocolFactory().CreateProtocol(deviceConfiguration.ProtocolConfig);
        _protoMapSymbol = deviceConfiguration.ProtocolMapSymbol;
        _deviceConfig = deviceConfiguration;

        var protocolLib = _libProtocol.As<ISmpmProtocol>();

        _smpm = new SmpmComm(protocolLib, _channel, _deviceConfig.ProtocolConfig, _runtime);
        // Must follow the creation of _smpm, and it uses the device type given to the constructor.
        _smpm.InitSmpmConverter(_deviceType);
    }


    public override Task<TimestampSequence<Event>> ReadEvents(string eventType,
      CancellationToken cancellationToken = default)
    {
        throw new NotImplementedException();
    }

    public override Task<TimestampSequence<Event>> ReadEvents(string eventType, int index = 0, CancellationToken cancellationToken = default)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// dtStart and dtEnd are read as UTC and converted to the host machine's zone, not the
    /// device's. For example, with the host at UTC+3, 21:00 UTC becomes 00:00 the next day.
    /// ConvertTimeFromUtc throws ArgumentException for a value whose Kind is Local.
    /// </summary>
    public override async Task<TimestampSequence<Event>> ReadEvents(string eventType, DateTime dtStart, DateTime dtEnd, CancellationToken cancellationToken = default)
    {
        TimestampSequence<Event> result = new TimestampSequence<Event>();
        // An unsupported event type throws before any exchange with the meter.
        var res = SmpmEventObjectsByHes(eventType, out var eventObjects);
        if (!res)
            throw new UnsupportedDataException($"Объект {eventType} не поддерживается", true);

        // The id comes from _mapObjects, matched by event name.
        var eventCmdId = GetEventCmdId(eventObjects, eventType);
        var timeZone = TimeZoneInfo.Local;
        var dtStartLocal = TimeZoneInfo.ConvertTimeFromUtc(dtStart, timeZone);
        var dtEndLocal = TimeZoneInfo.ConvertTimeFromUtc(dtEnd, timeZone);
        try
        {
            result = await _smpm.Events(eventType, eventCmdId, dtStartLocal, dtEndLocal, cancellationToken);
        }
        catch (UnsupportedDataException e)
        {
            _runtime.LogError($"При запросе событий {eventType} возникла ошибка {e}");
            throw;
        }
        catch (OperationCanceledException e)
        {
            throw;
        }
        return result;
    }

    private SmpmPacketsUlId GetEventCmdId(List<HesSmpm> eventObjects, string eventType)
    {
        // Takes the first event-type entry whose name equals eventType, compared as an exact
        // case-sensitive string. If nothing matches, the method throws.
        var mapObject = _mapObjects
            .Where(s => s.HesObject is HesObjectEventType)
            .Where(s => ((HesObjectEventType)s.HesObject).Name == eventType)
            .FirstOrDefault();
        if (mapObject == null)
            throw new UnsupportedDataException("Не удалось найти id пакета для события", true);
        return mapObject.SmpmObjectInfo.Id;
    }

    [Obsolete("Метод устарел")]
    public override Task<TimestampSequence<Measurement>> ReadMeasurement(
      MeasurementDescriptor measurementDescriptor,
      CancellationToken cancellationToken = default)
    {
        throw new NotImplementedException();
    }

    public override Task<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>[]> ReadMeasurements(IEnumerable<MeasurementDescriptor> measurementDescriptor, CancellationToken cancellationToken = default)
    {
        throw new NotImplementedException();
    }

    public override Task<TimestampSequence<Measurement>> ReadMeasurements(MeasurementDescriptor measurementDescriptor, int index = 0, CancellationToken cancellationToken = default)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// The SMP-M period of a descriptor's period: the pages send the generic ones (those the DLMS and
    /// SMP-M Nero cores read) for the current values, the daily and monthly energies and the profile.
    /// </summary>
    private static PeriodType SmpmPeriod(PeriodType period) => period switch
    {
        PeriodType.Instant => PeriodType.PERIOD_TYPE_NONE,
        PeriodType.Days => PeriodType.PT_TIMECORR,
        PeriodType.Month => PeriodType.PT_INSTANT,
        PeriodType.Minutes => PeriodType.PT_FIXED,
        _ => period,
    };

    /// <summary>
    /// Order follows the input. A null info maps to the default id, and any default id, whether it
    /// came from null or from an info whose Id equals the default, makes the whole call throw.
    /// </summary>
    public List<SmpmPacketsUlId> GetPacketsCmdIds(IEnumerable<SmpmObjectInfo> smpmObjectInfos, CancellationToken ct = default)
    {
        var resultObj = smpmObjectInfos.Select(x => x == null ? default(SmpmPacketsUlId) : x.Id).ToList();
        if (resultObj.Contains(default(SmpmPacketsUlId)))
            throw new UnsupportedDataException("Возникла ошибка при получении id команд", true);
        return resultObj;
    }

    /// <summary>
    /// Each distinct data type is handled in order of first appearance, and its results are
    /// appended in that order. An unsupported type throws NotImplementedException, and results
    /// already read are lost.
    /// </summary>
    public override async Task<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>[]>
      ReadMeasurements(IEnumerable<MeasurementDescriptor> measurementDescriptor,
      DateTime dtStart, DateTime dtEnd, CancellationToken cancellationToken = default)
    {
        List<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>> result =
      new List<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>();

        //определяем локальное время для данного устройства
        var localTimeZone = TimeZoneInfo.Local;
        var dtStartLocal = TimeZoneInfo.ConvertTimeFromUtc(dtStart, localTimeZone);
        var dtEndLocal = TimeZoneInfo.ConvertTimeFromUtc(dtEnd, localTimeZone);

        var callDataTypes = measurementDescriptor.Select(s => s.DataType).Distinct().ToList();

        foreach (var dt in callDataTypes)
        {
            //группируем по признаку - тип измерения, глубина и период
            var descriptorsByDataType = measurementDescriptor.Where(w => w.DataType == dt).ToList();

            // Only descriptors whose period maps to PT_FIXED, that have a PeriodValue and that
            // carry no tags are read. Others are dropped without error.
            if (dt == MeasurementsDataType.DT_INTERVAL)
            {
                IEnumerable<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>? rInterval;
                var descriptorByPeriods = descriptorsByDataType.Where(w => SmpmPeriod(w.Period) == PeriodType.PT_FIXED && w.PeriodValue.HasValue
             && !w.Tags.Any());

                //для одного типа данных может быть несколько способов измерения
                var periodValues = descriptorByPeriods.Select(s => new { Period = SmpmPeriod(s.Period), s.PeriodValue }).Distinct().ToList();
                foreach (var periodValue in periodValues)
                {
                    //используем замыкание для Where к descriptorByPeriods
                    rInterval = await ReadMeasInterval(descriptorByPeriods.Where(x => SmpmPeriod(x.Period) == periodValue.Period && x.PeriodValue == periodValue.PeriodValue), periodValue.Period, periodValue.PeriodValue.Value, dtStartLocal, dtEndLocal, cancellationToken);
                    if (rInterval != null && rInterval.Any())
                        result.AddRange(rInterval);
                }
            }
            else if (dt == MeasurementsDataType.DT_INTEGRAL)
            {

                // Days and Month map to PT_TIMECORR and PT_INSTANT, and only a PeriodValue of
                // exactly 1 passes. A null PeriodValue compares false and is dropped. One read is
                // made per distinct period.
                var descriptorByPeriods = descriptorsByDataType.Where(w => (SmpmPeriod(w.Period) == PeriodType.PT_TIMECORR
                                                                           || SmpmPeriod(w.Period) == PeriodType.PT_INSTANT) && w.PeriodValue == 1);

                //для какого типа данных может быть несколько способов измерения (часовой, профиль нагрузки)) 
                var periods = descriptorByPeriods.Select(s => SmpmPeriod(s.Period)).Distinct().ToList();

                foreach (var period in periods)
                {
                    List<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>? rIntegral
                      = await ReadMeasIntegral(descriptorByPeriods.Where(w => SmpmPeriod(w.Period) == period),
                        period,
                        dtStartLocal, dtEndLocal, cancellationToken);
                    if (rIntegral != null && rIntegral.Any())
                        result.AddRange(rIntegral);
                }
            }
            else if (dt == MeasurementsDataType.DT_CURRENT)
            {
                try
                {
                    // All current-value descriptors go in one call, and a null result adds
                    // nothing.
                    var rInstants = await ReadMeasInstants(descriptorsByDataType, cancellationToken);
                    if (rInstants != null)
                        result.AddRange(rInstants);
                    continue;
                }
                catch
                {
                    throw;
                }
            }
            else if (dt == MeasurementsDataType.DT_PARAMETERS)
            {
                try
                {
                    // All parameter descriptors go in one call, and a null result adds nothing.
                    var rParameters = await ReadMeasParameters(descriptorsByDataType, cancellationToken);
                    if (rParameters != null)
                        result.AddRange(rParameters);
                    continue;
                }
                catch
                {
                    throw;
                }
            }
            else
                throw new NotImplementedException($"Чтение измерений типа {dt} не поддерживается");
        }

        return result.ToArray();
    }

    /// <summary>
    /// The map lookup and id resolution run before the try, so their UnsupportedDataException
    /// reaches the caller unchanged. Failures inside the exchange, except cancellation, are
    /// rethrown as UnsupportedDataException with false and the inner message. Unsupported data is
    /// first logged with the descriptor text.
    /// </summary>
    private async Task<IEnumerable<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>?>
      ReadMeasParameters(List<MeasurementDescriptor> parametersDescriptors, CancellationToken ct)
    {
        // 1) Формирую строку, для логгирования
        var measDecr = GetMeasDescr(parametersDescriptors);
        // 2) Получаю пакет(и) для получения параметров
        var parametersCmdId = GetParametersCmdId(parametersDescriptors, ct);
        // 3) Формиуф список команд для получения параметров
        var parametersSendInfo = GetParametersSendInfo(parametersCmdId, parametersDescriptors, ct);

        List<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>> result = new();
        try
        {
            result = await _smpm.ReadMeasParameters(parametersSendInfo, parametersDescriptors, ct);
        }
        catch (UnsupportedDataException e)
        {
            _runtime.LogError($"При запросе измерений {measDecr} возникла ошибка {e.Message}");
            throw new UnsupportedDataException("Не удалось запросить параметры сети " + e.Message, false);
        }
        catch (OperationCanceledException e)
        {
            throw;
        }
        catch (Exception e)
        {
            throw new UnsupportedDataException("Не удалось запросить параметры сети  " + e.Message, false);
        }
        return result;
    }

    /// <summary>
    /// Looks up the DT_PARAMETERS entries with a null second argument and uses only the first id.
    /// An empty result makes First throw InvalidOperationException.
    /// </summary>
    private SmpmPacketsUlId GetParametersCmdId(List<MeasurementDescriptor> descriptors, CancellationToken ct = default)
    {
        // 1) Получаю информацию по обьекту из карт
        var resTcp = SmpmMeasObjectsByHes(MeasurementsDataType.DT_PARAMETERS, null, out var smpmObjectInfos);
        if (!resTcp)
        {
            throw new UnsupportedDataException($"Объект {MeasurementsDataType.DT_PARAMETERS} не поддерживается", true);
        }
        var smpmObjInfo = smpmObjectInfos.Select(x => x.SmpmObjectInfo).ToList();
        // 2) Получаю пакет(и) для получения параметров
        return GetPacketsCmdIds(smpmObjInfo, ct).First();
    }

    /// <summary>
    /// Returns exactly one entry, the id with 0, whatever descriptors are passed, including an
    /// empty list.
    /// </summary>
    private List<SmpmPacketInfo> GetParametersSendInfo(SmpmPacketsUlId cmdId, List<MeasurementDescriptor> descriptors, CancellationToken ct)
    {
        var sendInfo = new List<SmpmPacketInfo>();
        // Есть пакет, в котором не надо указывать ничего больше
        // это сильно упрощает задачу

        sendInfo.Add(new SmpmPacketInfo(cmdId, 0));
        return sendInfo;
    }
}
