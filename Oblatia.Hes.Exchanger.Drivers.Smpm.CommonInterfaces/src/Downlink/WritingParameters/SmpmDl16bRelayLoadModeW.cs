/*
 * Encodes and decodes the downlink write-parameter packet that sets the relay load mode, an
 * SmpmRelayLoadMode value carried in 3 bits. Serialise refuses values that are not defined members
 * of the enum, writes the shared header through CommonSerialise and appends the mode. Deserialise
 * reads the header, casts the 3-bit field to the enum, and returns null when the value is not a
 * defined member.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.DlParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters;

/// <summary>
///     Класс для работы с пакетом записи параметра 16bWP типа RelayLoadMode(12)
/// </summary>
public class SmpmDl16bRelayLoadModeW : SmpmDl16bWritingParametersBase, ISmpmPacket<SmpmPacketsDlId>
{
    /// <summary>
    ///     Конструктор
    /// </summary>
    /// <param name="relayLoadMode">Режим управления нагрузкой реле</param>
    public SmpmDl16bRelayLoadModeW(SmpmRelayLoadMode relayLoadMode)
    {
        RelayLoadMode = relayLoadMode;
    }

    /// <summary>
    ///     Конструктор
    /// </summary>
    public SmpmDl16bRelayLoadModeW()
    {
    }

    // RelayLoadMode - Режим управления нагрузкой реле
    public SmpmRelayLoadMode RelayLoadMode { get; set; }

    public static new SmpmPacketsDlId CmdNum { get; } = SmpmPacketsDlId.SmpmDl16bWritingParametersId;
    public static new WriteSettingNumbers WriteParamNum { get; } = WriteSettingNumbers.RelayLoadMode;

    public SmpmPacketsDlId GetSmpmPacketId()
    {
        return CmdNum;
    }

    private static bool SmpmValidateRelayLoadMode(SmpmRelayLoadMode relayLoadMode)
    {
        // Enum.IsDefined matches only named members, so an integer cast to the enum with no name
        // of its own, or a combination of flags, is rejected.
        return Enum.IsDefined(typeof(SmpmRelayLoadMode), relayLoadMode);
    }

    /// <summary>
    ///     Сериализация пакета 16bWP типа RelayLoadMode(12)
    /// </summary>
    /// <param name="buf">буфер, куда упаковываем пакет</param>
    /// <returns>true или false</returns>
    public new bool Serialise(ref byte[]? buf)
    {
        var result = false;
        uint startIndex = 0;
        if (!SmpmValidateRelayLoadMode(RelayLoadMode))
            return result;
        startIndex += CommonSerialise(ref buf, CmdNum, WriteParamNum);
        if (startIndex == 0U)
            return result;
        // Convert.ToUInt64 gives the enum's underlying number. Three bits hold 0 to 7, so only
        // members in that range fit the field unchanged.
        startIndex += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(RelayLoadMode), 3U, ref buf, startIndex);
        // 23 is the 20-bit header plus the 3-bit mode; any other total returns false.
        result = startIndex == 23U;
        return result;
    }

    public new static ISmpmPacket<SmpmPacketsDlId>? Deserialise(in byte[] buf, int size)
    {
        var index = CommonDeserialise(buf, size, CmdNum, WriteParamNum);
        if (index == 0)
            return null;
        // The raw 3-bit number is cast straight to the enum, so the check below is the only thing
        // that rejects values with no named member.
        var relayLoadMode = (SmpmRelayLoadMode)SmpmCommonBase.SmpmGetValFromField(in buf, ref index, 3);
        if (!SmpmValidateRelayLoadMode(relayLoadMode))
            return null;
        return new SmpmDl16bRelayLoadModeW(relayLoadMode);
    }

    public new int GetPacketSize()
    {
        return 16;
    }
}
