using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.DlParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters;

/// <summary>
///     Класс для работы с пакетом записи параметра 16bWP типа RelayLoadState(13)
/// </summary>
public class SmpmDl16bRelayLoadStateW : SmpmDl16bWritingParametersBase, ISmpmPacket<SmpmPacketsDlId>
{
    /// <summary>
    ///     Конструктор
    /// </summary>
    /// <param name="relayLoadState">Состояние реле нагрузки. 0 - заданный режим приоритетен, 1 - реле нагрузки заперто в
    ///     выключенном состоянии (режим ОТКЛ)</param>
    public SmpmDl16bRelayLoadStateW(bool relayLoadState)
    {
        RelayLoadState = relayLoadState;
    }

    /// <summary>
    ///     Конструктор
    /// </summary>
    public SmpmDl16bRelayLoadStateW()
    {
    }

    // RelayLoadState - состояние реле нагрузки
    public bool RelayLoadState { get; set; }

    public static new SmpmPacketsDlId CmdNum { get; } = SmpmPacketsDlId.SmpmDl16bWritingParametersId;

    public static new WriteSettingNumbers WriteParamNum { get; } = WriteSettingNumbers.RelayLoadState;

    public SmpmPacketsDlId GetSmpmPacketId()
    {
        return CmdNum;
    }

    /// <summary>
    ///     Сериализация пакета 16bWP типа RelayLoadState(13)
    /// </summary>
    /// <param name="buf">буфер, куда упаковываем пакет</param>
    /// <returns>true или false</returns>
    public new bool Serialise(ref byte[]? buf)
    {
        // A bool needs no range check, so the header is written straight away.
        var result = false;
        uint startIndex = 0;
        startIndex += CommonSerialise(ref buf, CmdNum, WriteParamNum);
        if (startIndex == 0U)
            return result;
        // True packs as 1 and false as 0 in a single bit.
        startIndex += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(RelayLoadState), 1U, ref buf, startIndex);
        // The 20 header bits plus 1 bit for the state give 21.
        result = startIndex == 21U;
        return result;
    }

    public new static ISmpmPacket<SmpmPacketsDlId>? Deserialise(in byte[] buf, int size)
    {
        var startIndex = CommonDeserialise(buf, size, CmdNum, WriteParamNum);
        if (startIndex == 0)
            return null;
        // Any nonzero bit becomes true, so 1 means the relay is held in the off state as described
        // for the constructor.
        var relayLoadState = Convert.ToBoolean(SmpmCommonBase.SmpmGetValFromField(in buf, ref startIndex, 1));
        return new SmpmDl16bRelayLoadStateW(relayLoadState);
    }

    public new int GetPacketSize()
    {
        return 16;
    }
}
