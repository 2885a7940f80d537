/*
 * Encodes and decodes the writing-parameter packet that sets the current-transformer ratio as one
 * 32-bit unsigned value after the common header. Deserialise builds its result through the
 * one-argument constructor.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.DlParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters;

/// <summary>
/// Не используется на D5
/// Установка коэффициентов трансформации трансформаторов тока.
/// </summary>
public class SmpmDl16bTransKIW :
    SmpmDl16bWritingParametersBase,
    ISmpmPacket<SmpmPacketsDlId>
{
    public SmpmDl16bTransKIW(uint transKI)
    {
        TransKI = transKI;
    }

    public uint TransKI { get; set; } //:32;
    public static SmpmPacketsDlId CmdNum => SmpmPacketsDlId.SmpmDl16bWritingParametersId;

    public static WriteSettingNumbers WriteParamNum => WriteSettingNumbers.TransKI;

    public SmpmPacketsDlId GetSmpmPacketId()
    {
        return CmdNum;
    }

    /// <summary>
    /// A successful write fills exactly 52 bits, 20 for the header and 32 for TransKI. A zero
    /// header offset or any other total yields false.
    /// </summary>
    public bool Serialise(ref byte[] buf)
    {
        var rez = false;
        uint startIndex = 0;
        startIndex += CommonSerialise(ref buf, CmdNum, WriteParamNum);
        if (startIndex == 0) return rez;
       
        startIndex += SmpmCommonBase.SmpmPackField(TransKI, 32, ref buf, startIndex);
        rez = startIndex == 52;
        return rez;
    }

    /// <summary>
    /// Reads the ratio from bit 20 and accepts any 32-bit value. Only a failed size or header check
    /// gives null.
    /// </summary>
    public static ISmpmPacket<SmpmPacketsDlId>? Deserialise(in byte[] buf, int size)
    {
        var startIndex = CommonDeserialise(in buf, size, CmdNum, WriteParamNum);
        if (startIndex == 0) return null;
        var transKI = (uint)SmpmCommonBase.SmpmGetValFromField(in buf, ref startIndex, 32);
        return new SmpmDl16bTransKIW(transKI);
    }

    public int GetPacketSize()
    {
        return 16;
    }

    static ISmpmPacket<SmpmPacketsDlId>? ISmpmPacket<SmpmPacketsDlId>.Deserialise(in byte[] buf, int size) =>
        Deserialise(in buf, size);
}
