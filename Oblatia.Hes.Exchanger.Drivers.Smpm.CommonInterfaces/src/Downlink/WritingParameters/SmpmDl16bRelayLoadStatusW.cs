/*
 * Encodes and decodes the downlink write-parameter packet that carries a relay load command status
 * as a 2-bit SmpmRelayLoadStatus field. Both directions keep one rule: only named enum members
 * pass. Serialise checks before the header is written, and Deserialise checks after the field is
 * read. CommonSerialise and CommonDeserialise handle the header with this class's command and
 * parameter numbers, and a zero result from either ends the call.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.DlParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters;

/// <summary>
///     Класс для работы с пакетом записи параметра 16bWP типа RelayLoadStatus(14)
/// </summary>
public class SmpmDl16bRelayLoadStatusW : SmpmDl16bWritingParametersBase, ISmpmPacket<SmpmPacketsDlId>
{
    /// <summary>
    ///     Конструктор
    /// </summary>
    public SmpmDl16bRelayLoadStatusW(SmpmRelayLoadStatus relayLoadStatus)
    {
        RelayLoadStatus = relayLoadStatus;
    }

    /// <summary>
    ///     Конструктор
    /// </summary>
    public SmpmDl16bRelayLoadStatusW()
    {
    }

    // RelayLoadStatus - состояние команды управления нагрузкой
    public SmpmRelayLoadStatus RelayLoadStatus { get; set; }

    public static new SmpmPacketsDlId CmdNum { get; } = SmpmPacketsDlId.SmpmDl16bWritingParametersId;
    public static new WriteSettingNumbers WriteParamNum { get; } = WriteSettingNumbers.RelayLoadStatus;

    public SmpmPacketsDlId GetSmpmPacketId()
    {
        return CmdNum;
    }

    private static bool SmpmValidateRelayLoadStatus(SmpmRelayLoadStatus relayLoadStatus)
    {
        // A value cast from an integer with no named member fails here; so does a combination of
        // flags that is not itself a named member.
        return Enum.IsDefined(typeof(SmpmRelayLoadStatus), relayLoadStatus);
    }

    /// <summary>
    ///     Сериализация пакета 16bWP типа RelayLoadStatus(14)
    /// </summary>
    /// <param name="buf">буфер, куда упаковываем пакет</param>
    /// <returns>true или false</returns>
    public new bool Serialise(ref byte[]? buf)
    {
        var result = false;
        uint startIndex = 0;
        if (!SmpmValidateRelayLoadStatus(RelayLoadStatus))
            return result;
        startIndex += CommonSerialise(ref buf, CmdNum, WriteParamNum);
        if (startIndex == 0U)
            return result;
        // Two bits carry values 0 to 3; Convert.ToUInt64 hands the enum's underlying number to the
        // packer.
        startIndex += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(RelayLoadStatus), 2U, ref buf, startIndex);
        // 22 is the 20-bit header plus the 2-bit status; any other total returns false.
        result = startIndex == 22U;
        return result;
    }

    public new static ISmpmPacket<SmpmPacketsDlId>? Deserialise(in byte[] buf, int size)
    {
        var index = CommonDeserialise(buf, size, CmdNum, WriteParamNum);
        if (index == 0)
            return null;
        // The raw 2-bit value is cast straight to the enum, so the check below is what turns away
        // numbers that have no named member.
        var relayLoadStatus = (SmpmRelayLoadStatus)SmpmCommonBase.SmpmGetValFromField(in buf, ref index, 2);
        if (!SmpmValidateRelayLoadStatus(relayLoadStatus))
            return null;
        return new SmpmDl16bRelayLoadStatusW(relayLoadStatus);
    }

    public new int GetPacketSize()
    {
        return 16;
    }
}
