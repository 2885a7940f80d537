/*
 * Builds and parses a 16-byte downlink request that carries an optional date (Year, Month, Day), a
 * priority flag and five slots, each pairing an uplink packet id with a 9-bit value. Serialise
 * checks the fields and then packs them in order with SmpmCommonBase.SmpmPackField, adding each
 * returned width to a running bit position. The static Deserialise checks size and header through
 * SmpmCommonBase and reads the same bit offsets by hand with masks and shifts, least significant
 * bit first. On both paths a Day of 0 skips the month and year checks, and Deserialise then leaves
 * Month and Year at 0.
 */
using System;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink;

public class SmpmDl16bGetData : ISmpmPacket<SmpmPacketsDlId>
{
    /// <summary>
    /// Shared by all instances and written into the header by Serialise; Deserialise matches the
    /// same enum value passed directly to SmpmCheckId.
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

    public SmpmPacketsDlId GetSmpmPacketId() => CmdNum;
    /// <summary>
    /// Stores the values as given; range checks run only in Serialise and Deserialise.
    /// </summary>
    public SmpmDl16bGetData(byte year, 
        byte month, 
        byte day, 
        bool priority, 
        SmpmPacketsUlId cmd1, 
        ushort addField1, 
        SmpmPacketsUlId cmd2, 
        ushort addField2, 
        SmpmPacketsUlId cmd3, 
        ushort addField3,
        SmpmPacketsUlId cmd4,
        ushort addField4,
        SmpmPacketsUlId cmd5,
        ushort addField5)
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
    /// Leaves every field at its default, so Day is 0 and Serialise skips the month and year
    /// checks.
    /// </summary>
    public SmpmDl16bGetData()
    {
    }

    /// <summary>
    /// Accepts 1 through 12, which fits the 4-bit month field.
    /// </summary>
    private static bool SmpmValidateMonth(uint month)
    {
        return month > 0 && month <= 12;
    }

    /// <summary>
    /// Accepts 0 through 127, the largest value a 7-bit field holds; the lower bound is always met
    /// for an unsigned value.
    /// </summary>
    private static bool SmpmValidateYear(uint year)
    {
        return year >= 0 && year <= 0x7F;
    }

    /// <summary>
    /// Accepts 0 through 31, the range of the 5-bit day field; 0 passes and turns off the month and
    /// year checks.
    /// </summary>
    private static bool SmpmValidateGetDataDay(uint day)
    {
        return day >= 0 && day <= 31;
    }

    /// <summary>
    /// Returns false before packing when buf is null or a check fails, and true only when the
    /// widths written add up to 128 bits, that is 16 bytes.
    /// </summary>
    public bool Serialise(ref byte[] buf)
    {
        var result = false;

        if (buf is null) return result;

        // With Day 0, Year and Month are packed as they stand, unchecked.
        if (Day != 0)
        {
            if (!SmpmValidateMonth(Month) 
                || !SmpmValidateYear(Year))
            {
                return result;
            }
        }

        // All five command ids must pass SmpmValidateCmd, so a slot left at its default still
        // needs an id that check accepts.
        if (!SmpmValidateGetDataDay(Day) ||
            !SmpmCommonBase.SmpmValidateCmd(Cmd1) ||
            !SmpmCommonBase.SmpmValidateCmd(Cmd2) ||
            !SmpmCommonBase.SmpmValidateCmd(Cmd3) ||
            !SmpmCommonBase.SmpmValidateCmd(Cmd4) ||
            !SmpmCommonBase.SmpmValidateCmd(Cmd5))
        {
            return result;
        }

        // The four header fields come first; Deserialise reads Year from bit 11, so together they
        // fill bits 0 to 10.
        uint bitPos = 0;

        //Dl logic id
        bitPos += SmpmCommonBase.SmpmPackField((ulong)CmdNum & 0x7F, SmpmCommonBase.CmdNumLowerPartLength, ref buf, bitPos);
        //phyId bit
        bitPos += SmpmCommonBase.SmpmPackField(1, SmpmCommonBase.PhyIdLength, ref buf, bitPos);
        //Dl logic id
        bitPos += SmpmCommonBase.SmpmPackField((ushort)((ushort)CmdNum >> 7), SmpmCommonBase.CmdNumHigherPartLength, ref buf, bitPos);
        //empty bit
        bitPos += SmpmCommonBase.SmpmPackField(0, 1, ref buf, bitPos);

        //Year
        bitPos += SmpmCommonBase.SmpmPackField(Year, 7, ref buf, bitPos);
        //Month
        bitPos += SmpmCommonBase.SmpmPackField(Month, 4, ref buf, bitPos);
        //Day
        bitPos += SmpmCommonBase.SmpmPackField(Day, 5, ref buf, bitPos);
        //Priority
        bitPos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Priority), 1, ref buf, bitPos);

        //Cmd1
        bitPos += SmpmCommonBase.SmpmPackField((uint)Cmd1, 11, ref buf, bitPos);
        //AddField1
        bitPos += SmpmCommonBase.SmpmPackField(AddField1, 9, ref buf, bitPos);

        //Cmd2
        bitPos += SmpmCommonBase.SmpmPackField((uint)Cmd2, 11, ref buf, bitPos);
        //AddField2
        bitPos += SmpmCommonBase.SmpmPackField(AddField2, 9, ref buf, bitPos);

        //Cmd3
        bitPos += SmpmCommonBase.SmpmPackField((uint)Cmd3, 11, ref buf, bitPos);
        //AddField3
        bitPos += SmpmCommonBase.SmpmPackField(AddField3, 9, ref buf, bitPos);

        //Cmd4
        bitPos += SmpmCommonBase.SmpmPackField((uint)Cmd4, 11, ref buf, bitPos);
        //AddField4
        bitPos += SmpmCommonBase.SmpmPackField(AddField4, 9, ref buf, bitPos);

        //Cmd5
        bitPos += SmpmCommonBase.SmpmPackField((uint)Cmd5, 11, ref buf, bitPos);
        //AddField5
        bitPos += SmpmCommonBase.SmpmPackField(AddField5, 9, ref buf, bitPos);

        // 11 header bits + Year 7 + Month 4 + Day 5 + Priority 1 + 5 × (11 + 9) = 128.
        result = bitPos == 128;

        return result;
    }

    /// <summary>
    /// Returns null when size is below DlSize, the header does not carry this packet's id, or a
    /// decoded value fails the checks Serialise uses.
    /// </summary>
    public static ISmpmPacket<SmpmPacketsDlId>? Deserialise(in byte[] buf, int size)
    {
        if (size < SmpmCommonBase.DlSize) return null;

        bool res = false;

        //check logic id
        res = SmpmCommonBase.SmpmCheckId(buf, size, SmpmPacketsDlId.SmpmDl16bGetDataId, SmpmDffType.SmpmDff83);
        if (!res) return null;

        //Day
        byte day = (byte)((((buf[3] & 0x07) << 2) |
                            ((buf[2] & 0xC0) >> 6)));
        // Day comes from bits 22 to 26, the top two bits of byte 2 as its low bits and the low
        // three of byte 3 above them; byte 2 = 0xC0 and byte 3 = 0x03 give (3 << 2) | 3 = 15.
        byte year = 0;
        byte month = 0;

        // Year sits in bits 11 to 17 and Month in bits 18 to 21; both are read and checked only
        // for a non-zero day.
        if (day != 0)
        {
            //Year
            year = (byte)((((buf[2] & 0x03) << 5) |
                                    ((buf[1] & 0xF8) >> 3)));
            //Month
            month = (byte)((((buf[2] & 0x3C) >> 2)));
            if (!SmpmValidateMonth(month)
                || !SmpmValidateYear(year))
            {
                return null;
            }
        }

        //Priority
        bool priority = Convert.ToBoolean((((buf[3] & 0x08) >> 3)));

        //Cmd1
        var cmd1 = (SmpmPacketsUlId)(((((buf[4] & 0x7F) << 4) |
                            ((buf[3] & 0xF0) >> 4))));
        //AddField1
        ushort addField1 = (ushort)((((buf[5] << 1) |
                            ((buf[4] & 0x80) >> 7))));

        //Cmd2
        var cmd2 = (SmpmPacketsUlId)(((((buf[7] & 0x07) << 8) |
                            (buf[6]))));
        //AddField2
        ushort addField2 = (ushort)((((buf[8] & 0x0F) << 5) |
                            ((buf[7] & 0xF8) >> 3)));

        //Cmd3
        var cmd3 = (SmpmPacketsUlId)(((((buf[9] & 0x7F) << 4) |
                            ((buf[8] & 0xF0) >> 4))));
        //AddField3
        ushort addField3 = (ushort)((((buf[10] << 1) |
                            ((buf[9] & 0x80) >> 7))));

        //Cmd4
        var cmd4 = (SmpmPacketsUlId)(((((buf[12] & 0x07) << 8) |
                            (buf[11]))));
        //AddField4
        ushort addField4 = (ushort)((((buf[13] & 0x0F) << 5) |
                            ((buf[12] & 0xF8) >> 3)));

        //Cmd5
        var cmd5 = (SmpmPacketsUlId)(((((buf[14] & 0x7F) << 4) |
                            ((buf[13] & 0xF0) >> 4))));
        //AddField5
        ushort addField5 = (ushort)((((buf[15] << 1) |
                            ((buf[14] & 0x80) >> 7))));


        // Each command and its add field fill 20 bits; Cmd1 covers bits 28 to 38, so byte 3 = 0x50
        // and byte 4 = 0x01 give (1 << 4) | 5 = 21. Add fields are not range checked.
        if (!SmpmCommonBase.SmpmValidateCmd(cmd1) ||
            !SmpmCommonBase.SmpmValidateCmd(cmd2) ||
            !SmpmCommonBase.SmpmValidateCmd(cmd3) ||
            !SmpmCommonBase.SmpmValidateCmd(cmd4) ||
            !SmpmCommonBase.SmpmValidateCmd(cmd5) ||
            !SmpmValidateGetDataDay(day))
        {
            return null;
        }

        return new SmpmDl16bGetData(year, month, day, priority, cmd1, addField1, cmd2, addField2, cmd3, addField3, cmd4, addField4, cmd5, addField5);
    }

    /// <summary>
    /// The same DlSize that Deserialise requires as a minimum.
    /// </summary>
    public int GetPacketSize()
    {
        return SmpmCommonBase.DlSize;
    }
}
