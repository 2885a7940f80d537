using Oblatia.Cloud.Primitives.Common.Enums;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmNeroCore.Map;
using Oblatia.Hes.Exchanger.Drivers.Smpm;
using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets;
using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink;
using RequestedPacket = Oblatia.Hes.Exchanger.Drivers.Smpm.SmpmProtocol.RequestedPacket;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmNeroCore.Common;

/// <summary>
/// Talks to one meter through the protocol's exports. The device first names the packets (SetPacketsId
/// or SetIds), then builds the requests with their add fields (GetDataRequestsFor...) and their dates
/// (SetDateTimeFor...); SmpmExchange sends them, at most five packets of one date per request, and
/// gathers the packets of the replies in request order.
/// </summary>
internal class SmpmComm
{
    private const int MaxPacketsInRequest = 5;

    private readonly Protocol _protocol;
    private readonly Channel _channel;
    private readonly Runtime _runtime;
    private readonly SmpmAuthInfo _smpmAuthInfo;
    private List<SmpmPacketsUlId> _ids = new();
    private List<RequestedPacket> _requests = new();

    private static readonly Dictionary<string, SmpmPacketsUlId> CurrentEnergyIds = new()
    {
        ["PHT_WAI"] = SmpmPacketsUlId.SmpmUl16bCurrentEnergyAPlusId,
        ["PHT_WAE"] = SmpmPacketsUlId.SmpmUl16bCurrentEnergyAMinusId,
        ["PHT_WRI"] = SmpmPacketsUlId.SmpmUl16bCurrentEnergyRPlusId,
        ["PHT_WRE"] = SmpmPacketsUlId.SmpmUl16bCurrentEnergyRMinusId,
    };

    public SmpmComm(Protocol protocol, Channel channel, Dictionary<string, string> protocolConfig, Runtime runtime)
    {
        _protocol = protocol;
        _channel = channel;
        _runtime = runtime;
        _smpmAuthInfo = new SmpmAuthInfo
        {
            ResendCount = Convert.ToUInt32(protocolConfig["SMPM_RESEND_COUNT"]),
            WaitTime = TimeSpan.Parse(protocolConfig["SMPM_WAIT_TIME"])
        };
    }

    public Task SetPacketsId(IEnumerable<SmpmObjectInfo?> smpmObjects, CancellationToken ct = default)
    {
        var ids = smpmObjects.Select(x => x?.Id ?? SmpmPacketsUlId.Dummy).ToList();
        if (ids.Count == 0 || ids.Contains(SmpmPacketsUlId.Dummy))
            throw new UnsupportedDataException("Возникла ошибка при получении id команд", true);
        return SetIds(ids);
    }

    public Task SetIds(List<SmpmPacketsUlId> ids)
    {
        _ids = ids;
        return Task.CompletedTask;
    }

    /// <summary>
    /// One request per eight-hour slice (add field 0, 1, 2) of each day from dtEnd back to dtStart.
    /// </summary>
    public Task GetDataRequestsForInterval(List<MeasurementDescriptor> descriptors, DateTime dtStart, DateTime dtEnd, CancellationToken ct = default)
    {
        _requests = new();
        var slices = new HashSet<(DateTime, int)>();
        for (var dt = dtEnd; dt >= dtStart; dt = dt.AddHours(-1))
            if (slices.Add((dt.Date, dt.Hour / 8)))
                _requests.AddRange(_ids.Select(id => new RequestedPacket(id, (ushort)(dt.Hour / 8), false, dt.Date)));
        return Task.CompletedTask;
    }

    /// <summary>
    /// One request per descriptor: the tariff in the low four bits, the energy kind from the fifth.
    /// </summary>
    public Task GetDataRequestsForIntegral(List<MeasurementDescriptor> descriptors, CancellationToken ct = default)
    {
        _requests = descriptors.Select(d => new RequestedPacket(_ids.First(), GetIntegralAddField(d), false)).ToList();
        return Task.CompletedTask;
    }

    /// <summary>
    /// A daily or monthly packet carries four periods, so the requests go out for every fourth day
    /// (month) from dtEnd back to dtStart.
    /// </summary>
    public Task SetDateTimeForIntegralDataRequests(DateTime dtEnd, DateTime dtStart, CancellationToken ct = default)
    {
        var monthly = _ids.First() == SmpmPacketsUlId.SmpmUl16bMonthlyEnergyId;
        var requests = new List<RequestedPacket>();
        for (var dt = dtEnd; dt >= dtStart; dt = monthly ? dt.AddMonths(-4) : dt.AddDays(-4))
            requests.AddRange(_requests.Select(r => new RequestedPacket(r.Id, r.AddField, false, dt)));
        _requests = requests;
        return Task.CompletedTask;
    }

    /// <summary>
    /// One request per descriptor, on the current energy packet of its physical type, with one bit
    /// per tariff (T1 is bit 0; T0, the total, sets none).
    /// </summary>
    public Task GetDataRequestsForCurrent(List<MeasurementDescriptor> descriptors, CancellationToken ct = default)
    {
        _requests = descriptors.Select(d =>
        {
            if (!CurrentEnergyIds.TryGetValue(d.PhysType, out var id) || !_ids.Contains(id))
                throw new UnsupportedDataException($"Нет найденного по физ величине cmdId для текущих показаний {d.PhysType}", true);
            var tariff = GetTariffNumber(d);
            return new RequestedPacket(id, (ushort)(tariff == 0 ? 0 : 1 << (tariff - 1)), false);
        }).ToList();
        return Task.CompletedTask;
    }

    public Task SetDateTimeForCurrentDataRequests(DateTime dt, CancellationToken ct = default) => SetDates(dt);

    /// <summary>
    /// One request with the given add field, on the packet set by SetIds, or with no packet for the
    /// commands.
    /// </summary>
    public Task GetDataRequestsForFunc(ushort addField)
    {
        _requests = [new RequestedPacket(_ids.FirstOrDefault(), addField, false)];
        return Task.CompletedTask;
    }

    public Task SetDateTimeForFuncDataRequests(DateTime dt) => SetDates(dt);

    /// <summary>
    /// Sends the prepared requests as the given downlink command and adds the packets of every reply
    /// to answer. The void commands (set time, relay) are answered by one status packet.
    /// </summary>
    public async Task SmpmExchange(SmpmPacketsDlId dlId, List<object> answer, CancellationToken ct = default)
    {
        var export = dlId switch
        {
            SmpmPacketsDlId.AllProfilesGetIndicatedExt => nameof(SmpmProtocol.CreateDataRequest),
            SmpmPacketsDlId.PrecondFrameVoid => nameof(SmpmProtocol.CreateSetTimeRequest),
            SmpmPacketsDlId.RelayPackVoid => nameof(SmpmProtocol.CreateSetLCRRequest),
            _ => throw new UnsupportedDataException($"Команда {dlId} не поддерживается", true)
        };
        var isVoid = dlId != SmpmPacketsDlId.AllProfilesGetIndicatedExt;
        var batches = _requests.GroupBy(x => x.Date)
            .SelectMany(g => g.Chunk(isVoid ? 1 : MaxPacketsInRequest).Select(c => (Date: g.Key, Packs: c.ToList())));
        foreach (var (date, packs) in batches)
        {
            var args = DeepCopyExtensionHelpers.GetMethodDeepCopy(export, packs, _protocol);
            var outBuf = (byte[])ExportUtils.Call(_protocol, export, [args, date, ct])!;
            var inBuf = await RequestResponse(outBuf, ct);
            if (isVoid)
            {
                answer.Add(ExportUtils.Call(_protocol, nameof(SmpmProtocol.SmpmDeserializeDeviceUlNotUnbAnswer), [inBuf, 0, ct])!);
                continue;
            }
            for (var offset = 0; offset + 8 <= inBuf.Length;)
            {
                var packet = SmpmProtocolBase.UlDeserialise(inBuf[offset..])
                             ?? throw new UnsupportedDataException("Не удалось распарсить пакет", true);
                if (packet is SmpmUl8bNotUnbAnswer notUnbAnswer)
                    throw new UnsupportedDataException($"Счетчик ответил ошибкой {notUnbAnswer.ErrCode} на запрос {notUnbAnswer.DlCmd}", true);
                answer.Add(packet);
                offset += packet is SmpmUl8bUnbAnswer ? 8 : 16;
            }
        }
    }

    /// <summary>
    /// The error flag of a value: set means the value is not trusted.
    /// </summary>
    public static MeasurementStatus GetMeasState(bool state) => state ? MeasurementStatus.Sustenance : MeasurementStatus.Ok;

    public static string GetDescriptorPhysTypeFromEneType(SmpmEneType eneType) => eneType switch
    {
        SmpmEneType.APlus => "PHT_WAI",
        SmpmEneType.AMinus => "PHT_WAE",
        SmpmEneType.RPlus => "PHT_WRI",
        SmpmEneType.RMinus => "PHT_WRE",
        _ => string.Empty
    };

    public static string GetDescriptorTariffFromIntegralEnergyField(byte tarNum) => $"T{tarNum}";

    private Task SetDates(DateTime dt)
    {
        _requests = _requests.Select(r => new RequestedPacket(r.Id, r.AddField, false, dt)).ToList();
        return Task.CompletedTask;
    }

    private static ushort GetIntegralAddField(MeasurementDescriptor descriptor)
    {
        var kind = descriptor.PhysType switch
        {
            "PHT_WAI" => SmpmEneType.APlus,
            "PHT_WAE" => SmpmEneType.AMinus,
            "PHT_WRI" => SmpmEneType.RPlus,
            "PHT_WRE" => SmpmEneType.RMinus,
            _ => throw new UnsupportedDataException($"Не удалось получить physType для интегральных показаний {descriptor.PhysType}", true)
        };
        return (ushort)(GetTariffNumber(descriptor) | ((int)kind << 4));
    }

    private static int GetTariffNumber(MeasurementDescriptor descriptor) =>
        descriptor.Tags.TryGetValue("TAG_CAT_TARIFF", out var tariff) && tariff.Length > 1 && int.TryParse(tariff[1..], out var number)
            ? number
            : throw new UnsupportedDataException("Не удалось получить тариф дескриптора", true);

    /// <summary>
    /// Sends the request (opening the channel first when it is closed) and reads the reply; a reply
    /// shorter than one packet is asked for again, up to SMPM_RESEND_COUNT sends in all.
    /// </summary>
    private async Task<byte[]> RequestResponse(byte[] outBuf, CancellationToken ct)
    {
        if (!_channel.IsOpen && !_channel.Open(ct))
            throw new UnsupportedDataException("Не удалось открыть канал связи", true);
        for (var attempt = 0; attempt < _smpmAuthInfo.ResendCount; attempt++)
        {
            if (await _channel.WriteAsync(outBuf, ct) != outBuf.Length)
                throw new UnsupportedDataException("Не удалось отправить данные в канал связи", true);
            var inBuf = new byte[8192];
            var read = 0;
            using var timeout = new CancellationTokenSource(_smpmAuthInfo.WaitTime);
            using var linked = CancellationTokenSource.CreateLinkedTokenSource(ct, timeout.Token);
            try
            {
                while (read < 8)
                {
                    var rd = await _channel.ReadAsync(inBuf, read, inBuf.Length - read, linked.Token);
                    if (rd == 0) break;
                    read += rd;
                }
            }
            catch (OperationCanceledException) when (!ct.IsCancellationRequested) { }
            if (read >= 8)
                return inBuf[..read];
            _runtime.LogError($"Было прочитано меньше {8} байт");
        }
        throw new UnsupportedDataException("Не удалось получить ответ от устройства в указанное время", true);
    }
}
