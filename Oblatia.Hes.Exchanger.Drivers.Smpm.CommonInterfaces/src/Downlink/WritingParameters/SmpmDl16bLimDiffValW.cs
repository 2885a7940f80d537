/*
 * Encodes and decodes the writing-parameter packet that sets the differential-current threshold.
 * It carries one 32-bit unsigned value after the 20-bit header and uses the same layout as the
 * LimDiffTime packet, differing only in its parameter number.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.DlParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters;

/// <summary>
/// Установка порога "Тока диффиренциала Iдиф".
/// </summary>
public class SmpmDl16bLimDiffValW
    : SmpmDl16bWritingParametersBase,
        ISmpmPacket<SmpmPacketsDlId>
{
    public SmpmDl16bLimDiffValW(uint limDiffVal)
    {
        LimDiffVal = limDiffVal;
    }

    public SmpmDl16bLimDiffValW()
    {
    }

    public uint LimDiffVal { get; set; } //:32;
    public static SmpmPacketsDlId CmdNum => SmpmPacketsDlId.SmpmDl16bWritingParametersId;

    public static WriteSettingNumbers WriteParamNum => WriteSettingNumbers.LimDiffVal;

    public SmpmPacketsDlId GetSmpmPacketId()
    {
        return CmdNum;
    }

    /// <summary>
    /// Returns false if the header offset is 0, or if the final offset is not 52, which is 20
    /// header bits plus 32 payload bits. The value itself is never range-checked.
    /// </summary>
    public bool Serialise(ref byte[] buf)
    {
        var rez = false;
        uint startIndex = 0;
        startIndex += CommonSerialise(ref buf, CmdNum, WriteParamNum);
        if (startIndex == 0) return rez;
       
        startIndex +=
            SmpmCommonBase.SmpmPackField(LimDiffVal, 32, ref buf, startIndex);
       
        rez = startIndex == 52;
        return rez;
    }

    /// <summary>
    /// Reads the 32-bit value starting at bit 20. The only null result comes from a failed size or
    /// header check.
    /// </summary>
    public static ISmpmPacket<SmpmPacketsDlId>? Deserialise(in byte[] buf, int size)
    {
        var startIndex = CommonDeserialise(in buf, size, CmdNum, WriteParamNum);
        if (startIndex == 0) return null;
        var limDiffVal = (uint)SmpmCommonBase.SmpmGetValFromField(in buf, ref startIndex, 32);
        return new SmpmDl16bLimDiffValW(limDiffVal);
    }

    public int GetPacketSize()
    {
        return 16;
    }

    static ISmpmPacket<SmpmPacketsDlId>? ISmpmPacket<SmpmPacketsDlId>.Deserialise(in byte[] buf, int size) =>
        Deserialise(in buf, size);
}
