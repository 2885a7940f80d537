/*
 * Declares the protocol operations. They build downlink byte packets (group requests, data
 * requests, relay control, time setting and parameter writes) and decode an uplink buffer into a
 * typed packet, each accepting an optional cancellation token.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.DlParameters;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces;

public interface ISmpmProtocol
{
    /// <summary>
    /// Групповой запрос данных
    /// </summary>
    /// <param name="bufs">Данные для запроса</param>
    /// <param name="ct">Токен отмены</param>
    public byte[] GenerateDlGroupRequestPacket(
        List<byte[]> bufs,
        CancellationToken ct = default);

    /// <summary>
    /// Запрос с интервалом
    /// </summary>
    /// <param name="dt">Дата запроса</param>
    /// <param name="packs">Параметры</param>
    /// <param name="ct">Токен отмены задачи</param>
    public byte[] GenerateDlGetDataPacket(
        DateTime dt,
        List<SmpmPacketInfo> packs,
        CancellationToken ct = default);

    public byte[] GenerateSetLCRPacket(
        int relayId,
        int relayOperation,
        CancellationToken ct = default);

    public byte[] GenerateSetTimePacket(
        DateTime dt,
        CancellationToken ct = default);

    /// <summary>
    /// The result is nullable, so callers must handle null.
    /// </summary>
    public ISmpmPacket<SmpmPacketsUlId>? DeserialiseUlPacket(
        byte[] buf,
        CancellationToken ct = default);

    /// <summary>
    /// Accepts any downlink packet object, such as the week-profile and week-season writers, which
    /// supply their own Serialise.
    /// </summary>
    public byte[] GenerateSetWriteParametersPacket(ISmpmPacket<SmpmPacketsDlId> packet, CancellationToken ct = default);
}
