/*
 * Reads and writes the reading-parameters uplink packet that carries a single 12-bit profile
 * interval time. The field follows the shared header from CommonSerialize and CommonDeserialise.
 * Deserialise returns null on a bad header.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.ReadingParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.ReadingParameters;

public class SmpmUl16bProfileIntervalTime : SmpmUl16bReadingParametersBase, ISmpmPacket<SmpmPacketsUlId>
{
    public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bReadingParametersId;
    public static SettingNumbers ParamNum { get; } = SettingNumbers.ProfileIntervalTime;

    public SmpmUl16bProfileIntervalTime(ushort intervalTime)
    {
        IntervalTime = intervalTime;
    }

    public ushort IntervalTime { get; set; }

    public SmpmPacketsUlId GetSmpmPacketId() => CmdNum;

    /// <summary>
    /// Accepts 0 to 4095, the values that fit the 12-bit field.
    /// </summary>
    private static bool SmpmValidateIntervalTime(ushort intervalTime) => intervalTime is >= 0 and <= 0xFFF;

    public bool Serialise(ref byte[] buf)
    {
        if (!SmpmValidateIntervalTime(IntervalTime)) return false;

        var offsetBits = CommonSerialize(ref buf, CmdNum, ParamNum);
        if (offsetBits == 0) return false;

        offsetBits += SmpmCommonBase.SmpmPackField(IntervalTime, 12, ref buf, offsetBits);

        // A 32-bit total means the header took 20 bits and this field took the remaining 12.
        return offsetBits == 32;
    }

    public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, uint size)
    {
        var correctData = CommonDeserialise(in buf, size, CmdNum, ParamNum);
        if (!correctData) return null;

        // The field starts at bit 20, so the top nibble of buf[2] gives its low four bits and
        // buf[3] its high eight; buf[2] = 0xA0 and buf[3] = 0x12 give 0x12A = 298.
        var tempIntervalTime = (ushort)((buf[3] << 4) | ((buf[2] & 0xF0) >> 4));

        if (!SmpmValidateIntervalTime(tempIntervalTime)) return null;

        return new SmpmUl16bProfileIntervalTime(tempIntervalTime);
    }
}
