/*
 * Builds and parses a 16-byte downlink packet that carries an optional date, a priority flag and
 * five uplink command ids, each paired with a 9-bit extra field. Serialise runs the range checks
 * below and then packs every field in order into a 128-bit frame. The static Deserialise reads the
 * same bit layout back, starting from bit 0 of byte 0, and returns null on any failure. Both
 * directions share the same rule: a Day of 0 means no date, and month and year go unchecked.
 */
using System;
using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets;
using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Downlink;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Downlink;

public class SmpmDl16bGetData : ISmpmPacket<SmpmPacketsDlId>
{
    public SmpmDl16bGetData(byte year, byte month, byte day, bool priority, SmpmPacketsUlId cmd1, ushort addField1,
        SmpmPacketsUlId cmd2, ushort addField2, SmpmPacketsUlId cmd3, ushort addField3, SmpmPacketsUlId cmd4,
        ushort addField4, SmpmPacketsUlId cmd5, ushort addField5)
    {
        Year = year;
        Month = month;
        Day = day;
        Priority = priority;
        Cmd1 = cmd1;
        AddField1 = addField1;
        Cmd2 = cmd2;
        AddField2 = addField2;
        Cmd3 = cmd3;
        AddField3 = addField3;
        Cmd4 = cmd4;
        AddField4 = addField4;
        Cmd5 = cmd5;
        AddField5 = addField5;
    }

    /// <summary>
    /// Leaves every field at zero, so Day is 0 and Serialise skips the month and year checks.
    /// </summary>
    public SmpmDl16bGetData()
    {
    }

    /// <summary>
    /// Zero is rejected, so a packet with a nonzero Day needs a month from 1 to 12, which fits the
    /// 4-bit field.
    /// </summary>
    private static bool SmpmValidateMonth(uint month)
    {
        return month is > 0 and <= 12;
    }

    /// <summary>
    /// 0x7f is 127, the largest value the 7-bit year field holds.
    /// </summary>
    private static bool SmpmValidateYear(uint year)
    {
        return year is >= 0 and <= 0x7f;
    }

    /// <summary>
    /// Day 0 is allowed and means no date; 31 is the most the 5-bit field holds.
    /// </summary>
    private static bool SmpmValidateGetDataDay(uint day)
    {
        return day is >= 0 and <= 31;
    }

    /// <summary>
    /// Packed split in two: 0x08C is 140, so 140 &amp; 0x7f = 12 goes in bits 0-6 and 140 &gt;&gt;
    /// 7 = 1 goes in bits 8-9.
    /// </summary>
    public static SmpmPacketsDlId CmdNum { get; } = SmpmPacketsDlId.SmpmDl16bGetDataId;

    public byte Year { get; set; }

    public byte Month { get; set; }

    public byte Day { get; set; }

    public bool Priority { get; set; }

    public SmpmPacketsUlId Cmd1 { get; set; }

    public ushort AddField1 { get; set; }

    public SmpmPacketsUlId Cmd2 { get; set; }

    public ushort AddField2 { get; set; }

    public SmpmPacketsUlId Cmd3 { get; set; }

    public ushort AddField3 { get; set; }

    public SmpmPacketsUlId Cmd4 { get; set; }

    public ushort AddField4 { get; set; }

    public SmpmPacketsUlId Cmd5 { get; set; }

    public ushort AddField5 { get; set; }

    public SmpmPacketsDlId GetSmpmPacketId()
    {
        return CmdNum;
    }

    public bool Serialise(ref byte[] buf)
    {
        var result = false;
        if (buf == null) return result;

        // With Day 0, Month and Year are still packed as they are, but they are not validated.
        if (Day != 0)
        {
            if (!SmpmValidateMonth(Month) || !SmpmValidateYear(Year))
            {
                return result;
            }
        }

        if (!SmpmValidateGetDataDay(Day) || !SmpmCommonBase.SmpmValidateCmd(Cmd1) ||
            !SmpmCommonBase.SmpmValidateCmd(Cmd2) || !SmpmCommonBase.SmpmValidateCmd(Cmd3) ||
            !SmpmCommonBase.SmpmValidateCmd(Cmd4) || !SmpmCommonBase.SmpmValidateCmd(Cmd5)) return result;

        // Layout: id low bits 0-6, a 1 at bit 7, id high bits 8-9, a 0 at bit 10, year 11-17,
        // month 18-21, day 22-26, priority 27, then five command/extra pairs of 11+9 bits filling
        // bits 28-127.
        uint offSetField = 0;
        offSetField += SmpmCommonBase.SmpmPackField((ulong)CmdNum & 0x7f, 7, ref buf, offSetField);
        offSetField += SmpmCommonBase.SmpmPackField(0x1, 1, ref buf, offSetField);
        offSetField += SmpmCommonBase.SmpmPackField((ulong)CmdNum >> 7, 2, ref buf, offSetField);
        offSetField += SmpmCommonBase.SmpmPackField(0x0, 1, ref buf, offSetField);
        offSetField += SmpmCommonBase.SmpmPackField(Year, 7, ref buf, offSetField);
        offSetField += SmpmCommonBase.SmpmPackField(Month, 4, ref buf, offSetField);
        offSetField += SmpmCommonBase.SmpmPackField(Day, 5, ref buf, offSetField);
        offSetField += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Priority), 1, ref buf, offSetField);
        offSetField += SmpmCommonBase.SmpmPackField((ulong)Cmd1, 11, ref buf, offSetField);
        offSetField += SmpmCommonBase.SmpmPackField(AddField1, 9, ref buf, offSetField);
        offSetField += SmpmCommonBase.SmpmPackField((ulong)Cmd2, 11, ref buf, offSetField);
        offSetField += SmpmCommonBase.SmpmPackField(AddField2, 9, ref buf, offSetField);
        offSetField += SmpmCommonBase.SmpmPackField((ulong)Cmd3, 11, ref buf, offSetField);
        offSetField += SmpmCommonBase.SmpmPackField(AddField3, 9, ref buf, offSetField);
        offSetField += SmpmCommonBase.SmpmPackField((ulong)Cmd4, 11, ref buf, offSetField);
        offSetField += SmpmCommonBase.SmpmPackField(AddField4, 9, ref buf, offSetField);
        offSetField += SmpmCommonBase.SmpmPackField((ulong)Cmd5, 11, ref buf, offSetField);
        offSetField += SmpmCommonBase.SmpmPackField(AddField5, 9, ref buf, offSetField);

        // The widths add up to 28 + 5 × 20 = 128, which is what SmpmDl16bGetDataSize evaluates to
        // (8 * 128 / 8), so changing any width without rebalancing makes Serialise return false.
        result = offSetField == (uint)SmpmPacketSizes.SmpmDl16bGetDataSize;
        return result;
    }

    public static ISmpmPacket<SmpmPacketsDlId> Deserialise(in byte[] buf, uint size)
    {
        // Sixteen bytes must be present before buf[15] is read below.
        if (size < 16) return null;

        var result = SmpmCommonBase.SmpmCheckId(in buf, size, SmpmPacketsDlId.SmpmDl16bGetDataId,
            SmpmDffType.SmpmDff83);
        if (!result) return null;

        // Day straddles bytes: with buf[2] = 0xC0 and buf[3] = 0x01 it is (1 << 2) | 3 = 7.
        var day = (byte)(((buf[3] & 0x7) << 2) | ((buf[2] & 0xC0) >> 6));
        var month = (byte)0;
        var year = (byte)0;
        // Year and month are decoded only for a nonzero day; otherwise they come back 0 whatever
        // bits the buffer holds.
        if (day != 0)
        {
            year = (byte)(((buf[2] & 0x3) << 5) | ((buf[1] & 0xF8) >> 3));
            month = (byte)((buf[2] & 0x3C) >> 2);
            if (!SmpmValidateMonth(month) || !SmpmValidateYear(year)) return null;
        }

        var priority = Convert.ToBoolean((buf[3] & 0x08) >> 3);
        var cmd1 = (SmpmPacketsUlId)(((buf[4] & 0x7f) << 4) | ((buf[3] & 0xF0) >> 4));
        var addField1 = (ushort)((buf[5] << 1) | ((buf[4] & 0x80) >> 7));
        // Each command/extra pair takes 40 bits, so cmd2 at bit 48 and cmd4 at bit 88 begin on
        // byte boundaries and take buf[6] and buf[11] whole.
        var cmd2 = (SmpmPacketsUlId)(((buf[7] & 0x7) << 8) | buf[6]);
        var addField2 = (ushort)(((buf[8] & 0xF) << 5) | ((buf[7] & 0xF8) >> 3));
        var cmd3 = (SmpmPacketsUlId)(((buf[9] & 0x7f) << 4) | ((buf[8] & 0xF0) >> 4));
        var addField3 = (ushort)((buf[10] << 1) | ((buf[9] & 0x80) >> 7));
        var cmd4 = (SmpmPacketsUlId)(((buf[12] & 0x7) << 8) | buf[11]);
        var addField4 = (ushort)(((buf[13] & 0xF) << 5) | ((buf[12] & 0xF8) >> 3));
        var cmd5 = (SmpmPacketsUlId)(((buf[14] & 0x7f) << 4) | ((buf[13] & 0xF0) >> 4));
        var addField5 = (ushort)((buf[15] << 1) | ((buf[14] & 0x80) >> 7));

        // Any rejected command or day yields null, never a partly filled packet.
        if (!SmpmCommonBase.SmpmValidateCmd(cmd1) || !SmpmCommonBase.SmpmValidateCmd(cmd2) ||
            !SmpmCommonBase.SmpmValidateCmd(cmd3) || !SmpmCommonBase.SmpmValidateCmd(cmd4) ||
            !SmpmCommonBase.SmpmValidateCmd(cmd5) || !SmpmValidateGetDataDay(day))
        {
            return null;
        }

        return new SmpmDl16bGetData(year, month, day, priority, cmd1, addField1, cmd2, addField2, cmd3, addField3,
            cmd4, addField4, cmd5, addField5);
    }
}
