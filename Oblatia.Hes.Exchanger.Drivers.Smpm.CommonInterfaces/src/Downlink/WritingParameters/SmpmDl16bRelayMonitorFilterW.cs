/*
 * Encodes and decodes the downlink write-parameter packet that carries a relay monitor filter as a
 * raw 32-bit value. Unlike the other writers here, it has no range check, because any uint fits
 * the field. Serialise only needs the common header to succeed, and Deserialise returns whatever
 * 32 bits follow the header.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.DlParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters;

/// <summary>
///     Класс для работы с пакетом записи параметра 16bWP типа RelayMonitorFilter(18)
/// </summary>
public class SmpmDl16bRelayMonitorFilterW : SmpmDl16bWritingParametersBase, ISmpmPacket<SmpmPacketsDlId>
{
    /// <summary>
    ///     Конструктор
    /// </summary>
    /// <param name="val">параметр "Фильтр монитора реле"</param>
    public SmpmDl16bRelayMonitorFilterW(uint val)
    {
        Val = val;
    }

    /// <summary>
    /// There is no parameterless constructor, so Deserialise builds the instance by passing the
    /// read value to the only constructor.
    /// </summary>
    public uint Val { get; set; }

    public static new SmpmPacketsDlId CmdNum { get; } = SmpmPacketsDlId.SmpmDl16bWritingParametersId;

    public static new WriteSettingNumbers WriteParamNum { get; } = WriteSettingNumbers.RelayMonitorFilter;

    public SmpmPacketsDlId GetSmpmPacketId()
    {
        return CmdNum;
    }

    /// <summary>
    ///     Сериализация пакета 16bWP типа RelayMonitorFilter(18)
    /// </summary>
    /// <param name="buf">буфер, куда упаковываем пакет</param>
    /// <returns>true или false</returns>
    public new bool Serialise(ref byte[]? buf)
    {
        var result = false;
        uint startIndex = 0;
        startIndex += CommonSerialise(ref buf, CmdNum, WriteParamNum);
        if (startIndex == 0U)
            return result;
        startIndex += SmpmCommonBase.SmpmPackField(Val, 32U, ref buf, startIndex);
        // 52 is the 20-bit header plus the full 32-bit value.
        result = startIndex == 52U;
        return result;
    }

    public new static ISmpmPacket<SmpmPacketsDlId>? Deserialise(in byte[] buf, int size)
    {
        var startIndex = CommonDeserialise(buf, size, CmdNum, WriteParamNum);
        if (startIndex == 0)
            return null;
        // The 32 bits after the header are cast to uint and used as they are, with no check.
        var val = (uint)SmpmCommonBase.SmpmGetValFromField(in buf, ref startIndex, 32);
        return new SmpmDl16bRelayMonitorFilterW(val);
    }

    public new int GetPacketSize()
    {
        return 16;
    }
}
