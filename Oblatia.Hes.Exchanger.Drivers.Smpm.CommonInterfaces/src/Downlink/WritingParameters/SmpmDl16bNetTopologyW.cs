/*
 * Builds and parses the downlink write-parameter packet that carries a network topology value in a
 * single bit. Serialise checks that Val is a defined Topology member, writes the shared header
 * through the base CommonSerialise, then appends Val as a 1-bit field. Deserialise does the
 * reverse: it reads the header, takes one bit and rejects values that are not Topology members.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.DlParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters;

/// <summary>
///     Класс для работы с пакетом записи параметра 16bWP типа NetTopology(2)
/// </summary>
public class SmpmDl16bNetTopologyW : SmpmDl16bWritingParametersBase, ISmpmPacket<SmpmPacketsDlId>
{
    /// <summary>
    ///     Конструктор
    /// </summary>
    /// <param name="val">параметр "Сетевая топология"</param>
    public SmpmDl16bNetTopologyW(Topology val)
    {
        Val = val;
    }

    public Topology Val { get; set; }

    /// <summary>
    /// These static members hide the base ones, so the header helpers get this packet's command and
    /// parameter number; GetSmpmPacketId returns the same command.
    /// </summary>
    public static new SmpmPacketsDlId CmdNum { get; } = SmpmPacketsDlId.SmpmDl16bWritingParametersId;
    public static new WriteSettingNumbers WriteParamNum { get; } = WriteSettingNumbers.NetTopology;

    public SmpmPacketsDlId GetSmpmPacketId()
    {
        return CmdNum;
    }

    private static bool SmpmValidateVal(Topology val)
    {
        return Enum.IsDefined(typeof(Topology), val);
    }

    /// <summary>
    ///     Сериализация пакета 16bWP типа NetTopology(2)
    /// </summary>
    /// <param name="buf">буфер, куда упаковываем пакет</param>
    /// <returns>true или false</returns>
    public new bool Serialise(ref byte[]? buf)
    {
        var result = false;
        uint startIndex = 0;
        if (!SmpmValidateVal(Val))
            return result;
        // A result of 0 from the header writer means it failed, so the method stops and returns
        // false.
        startIndex += CommonSerialise(ref buf, CmdNum, WriteParamNum);
        if (startIndex == 0U)
            return result;
        startIndex += SmpmCommonBase.SmpmPackField((ulong)Val, 1U, ref buf, startIndex);
        // Success needs exactly 21 bits in total, which leaves 20 for the header after the 1-bit
        // topology field; any other count returns false.
        result = startIndex == 21U;
        return result;
    }

    public new static ISmpmPacket<SmpmPacketsDlId>? Deserialise(in byte[] buf, int size)
    {
        var index = CommonDeserialise(buf, size, CmdNum, WriteParamNum);
        if (index == 0)
            return null;
        // index points just past the header, and the ref read moves it past the topology bit.
        var val = (Topology)SmpmCommonBase.SmpmGetValFromField(in buf, ref index, 1);
        if (!SmpmValidateVal(val))
            return null;
        return new SmpmDl16bNetTopologyW(val);
    }

    public new int GetPacketSize()
    {
        return 16;
    }
}
