/*
 * Builds and parses a downlink packet carrying a 32-bit Time, a 17-bit time-zone offset magnitude
 * and a sign flag. Unlike the other downlink packets shown, its header is just the 7-bit id
 * followed by a 0 bit, so Time starts on byte 1. The static Deserialise reads the same layout back
 * and returns null on a short size, an id mismatch or an offset out of range.
 */
using System;
using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets;
using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Downlink;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Downlink;

public class SmpmDl8bSetTime : ISmpmPacket<SmpmPacketsDlId>
{
    public SmpmDl8bSetTime(uint time, uint timeZoneOffset, bool timeZoneOffsetIsNegative)
    {
        Time = time;
        TimeZoneOffset = timeZoneOffset;
        TimeZoneOffsetIsNegative = timeZoneOffsetIsNegative;
    }

    public static SmpmPacketsDlId CmdNum { get; } = SmpmPacketsDlId.SmpmDl8bSetTimeId;

    public uint Time { get; set; } //32 bit

    public uint
        TimeZoneOffset
    {
        get;
        set;
    } //17 bit Delta UTC в секундах…

    /// <summary>
    /// The sign is kept apart from the unsigned magnitude, so an offset of -10800 is stored as
    /// TimeZoneOffset 10800 with this flag true.
    /// </summary>
    public bool TimeZoneOffsetIsNegative { get; set; }

    public SmpmPacketsDlId GetSmpmPacketId()
    {
        return CmdNum;
    }

    private static bool SmpmValidateTimeZoneOffset(uint timeZoneOffset)
    {
        // 131071 is 2^17 - 1, the largest magnitude the 17-bit field can hold.
        return timeZoneOffset is >= 0 and <= 131071;
    }

    public bool Serialise(ref byte[] buf)
    {
        var result = false;

        if (!SmpmValidateTimeZoneOffset(TimeZoneOffset)) return result;

        uint offSetField = 0;
        offSetField += SmpmCommonBase.SmpmPackField((uint)CmdNum & 0x7f, 7, ref buf, offSetField);
        offSetField += SmpmCommonBase.SmpmPackField(0x0, 1, ref buf, offSetField);
        offSetField += SmpmCommonBase.SmpmPackField(Time, 32, ref buf, offSetField);
        offSetField += SmpmCommonBase.SmpmPackField(TimeZoneOffset, 17, ref buf, offSetField);
        offSetField += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(TimeZoneOffsetIsNegative), 1, ref buf, offSetField);

        // 7 + 1 + 32 + 17 + 1 = 58, the value of SmpmDl8bSetTimeSize (8 * 58 / 8).
        result = offSetField == (uint)SmpmPacketSizes.SmpmDl8bSetTimeSize;
        return result;
    }

    public static ISmpmPacket<SmpmPacketsDlId> Deserialise(in byte[] buf, uint size)
    {
        if (size < 8) return null;

        var result = SmpmCommonBase.SmpmCheckId(in buf, size, SmpmPacketsDlId.SmpmDl8bSetTimeId,
            SmpmDffType.SmpmDff83);
        if (!result) return null;

        // Time occupies bits 8-39, read little-endian from buf[1] (lowest) to buf[4] (highest).
        var time = (uint)buf[4] << 24 | (uint)buf[3] << 16 | (uint)buf[2] << 8 | buf[1];
        // The offset is bits 40-56: buf[5], then buf[6], then bit 0 of buf[7] as bit 16; bit 1 of
        // buf[7] is the sign.
        var timeZoneOffset = (buf[7] & (uint)0x01) << 16 | (uint)buf[6] << 8 | buf[5];
        var timeZoneOffsetIsNegative = Convert.ToBoolean((buf[7] & 0x02) >> 1);

        if (!SmpmValidateTimeZoneOffset(timeZoneOffset))
        {
            return null;
        }

        return new SmpmDl8bSetTime(time, timeZoneOffset, timeZoneOffsetIsNegative);
    }
}
