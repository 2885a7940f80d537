/*
 * Carries one day's hour-profile record: a day index, a two-bit EhIdx and eight readings, each
 * with its own validity flag. Serialise packs them into 126 bits with SmpmPackField, after an
 * 11-bit header that holds the packet id as a variable-length number. Deserialise first confirms
 * the id with SmpmCheckId, then undoes the same layout with fixed byte masks. Both directions run
 * the same range checks, so a record that fails them is neither written nor returned.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink;

public class SmpmUl16bHourProfiles : ISmpmPacket<SmpmPacketsUlId>
{
    /// <summary>
    /// Id written into, and expected at, the head of every packet of this type.
    /// </summary>
    public static SmpmPacketsUlId CmdNum => SmpmPacketsUlId.SmpmUl16bHourProfilesId;

    public ushort DayIdx { get; set; }
    public byte EhIdx { get; set; }
    public bool Valid0 { get; set; }
    public double Val0 { get; set; }
    public bool Valid1 { get; set; }
    public double Val1 { get; set; }
    public bool Valid2 { get; set; }
    public double Val2 { get; set; }
    public bool Valid3 { get; set; }
    public double Val3 { get; set; }
    public bool Valid4 { get; set; }
    public double Val4 { get; set; }
    public bool Valid5 { get; set; }
    public double Val5 { get; set; }
    public bool Valid6 { get; set; }
    public double Val6 { get; set; }
    public bool Valid7 { get; set; }
    public double Val7 { get; set; }

    public SmpmUl16bHourProfiles(
        ushort dayIdx,
        byte heIdx,
        bool valid0,
        double val0,
        bool valid1,
        double val1,
        bool valid2,
        double val2,
        bool valid3,
        double val3,
        bool valid4,
        double val4,
        bool valid5,
        double val5,
        bool valid6,
        double val6,
        bool valid7,
        double val7)
    {
        DayIdx = dayIdx;
        EhIdx = heIdx;
        Valid0 = valid0;
        Val0 = val0;
        Valid1 = valid1;
        Val1 = val1;
        Valid2 = valid2;
        Val2 = val2;
        Valid3 = valid3;
        Val3 = val3;
        Valid4 = valid4;
        Val4 = val4;
        Valid5 = valid5;
        Val5 = val5;
        Valid6 = valid6;
        Val6 = val6;
        Valid7 = valid7;
        Val7 = val7;
    }

    private static bool SmpmValidateDayIdx(ushort dayIdx)
    {
        // Allows 1..366, although the 9-bit field could hold up to 511.
        return dayIdx >= 1 && dayIdx <= 366;
    }

    private static bool SmpmValidateEhIdx(byte ehIdx)
    {
        // The 2-bit field could hold 3, but only 0..2 are accepted.
        return ehIdx >= 0 && ehIdx <= 2;
    }

    private static bool SmpmValidateVal(double val0)
    {
        // Readings travel in hundredths in 12 bits, so 40.95 (4095) is the largest value that
        // fits.
        return val0 >= 0.0 && val0 <= 40.95;
    }

    public bool Serialise(ref byte[] buf)
    {
        var parseStatus = false;
        // buf must be at least 16 bytes and zeroed, since SmpmPackField only ORs bits in.
        if (buf == null) return parseStatus;
        // A reading is range-checked even when its validity flag is false.
        if (!SmpmValidateVal(Val0) ||
            !SmpmValidateVal(Val1) ||
            !SmpmValidateVal(Val2) ||
            !SmpmValidateVal(Val3) ||
            !SmpmValidateVal(Val4) ||
            !SmpmValidateVal(Val5) ||
            !SmpmValidateVal(Val6) ||
            !SmpmValidateVal(Val7) ||
            !SmpmValidateEhIdx(EhIdx) ||
            !SmpmValidateDayIdx(DayIdx)) return parseStatus;

        var pos = 0u;

        // Header: the low 7 id bits, a set continuation bit, the next 2 id bits and a clear stop
        // bit, which SmpmDffDeserialize reads back as a Dff83 number.
        pos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(CmdNum) & 0x7F, 7, ref buf, pos);
        pos += SmpmCommonBase.SmpmPackField(1, 1, ref buf, pos);
        pos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(CmdNum) >> 7, 2, ref buf, pos);
        pos += SmpmCommonBase.SmpmPackField(0, 1, ref buf, pos);

        // DayIdx occupies bits 11-19 and EhIdx bits 20-21.
        pos += SmpmCommonBase.SmpmPackField(DayIdx, 9, ref buf, pos);
        pos += SmpmCommonBase.SmpmPackField(EhIdx, 2, ref buf, pos);

        pos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Valid0), 1, ref buf, pos);
        // Each reading takes 13 bits, the flag and then value*100. Convert.ToUInt64 rounds to
        // nearest, so 12.34*100 = 1233.999... becomes 1234 rather than 1233.
        pos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Val0 * 100), 12, ref buf, pos);
        
        pos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Valid1), 1, ref buf, pos);
        pos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Val1 * 100), 12, ref buf, pos);
        
        pos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Valid2), 1, ref buf, pos);
        pos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Val2 * 100), 12, ref buf, pos);

        pos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Valid3), 1, ref buf, pos);
        pos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Val3 * 100), 12, ref buf, pos);

        pos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Valid4), 1, ref buf, pos);
        pos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Val4 * 100), 12, ref buf, pos);

        pos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Valid5), 1, ref buf, pos);
        pos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Val5 * 100), 12, ref buf, pos);

        pos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Valid6), 1, ref buf, pos);
        pos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Val6 * 100), 12, ref buf, pos);

        pos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Valid7), 1, ref buf, pos);
        pos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Val7 * 100), 12, ref buf, pos);
        
        // 11 + 9 + 2 + 8 × 13 = 126 bits; the widths are fixed, so this holds whenever packing
        // completes.
        parseStatus = pos == 126;

        return parseStatus;
    }

    public SmpmPacketsUlId GetSmpmPacketId()
    {
        return CmdNum;
    }

    public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, uint size)
    {
        // size is in bytes; the 126 bits need 16.
        if (size < 16) return null;

        var byteOrBitsStatus =
            SmpmCommonBase.SmpmCheckId<SmpmPacketsUlId>(in buf, size, SmpmPacketsUlId.SmpmUl16bHourProfilesId,
                SmpmDffType.SmpmDff83);
        if (!byteOrBitsStatus) return null;

        // Reassembles bits 11-19: the top five bits of buf[1] become bits 0-4, and the low four
        // bits of buf[2] become bits 5-8.
        var dayIdx = (ushort)(((buf[2] & 0x0F) << 5) | ((buf[1] & 0xF8) >> 3));
        var ehIdx = (byte)((buf[2] & 0x30)>>4);
        
        var valid0 = Convert.ToBoolean((buf[2] & 0x40)>>6);
        // Reading 0 spans bits 23-34: bit 7 of buf[2], all of buf[3] and three bits of buf[4]. A
        // raw value of 1234 yields 12.34.
        var val0 = (((buf[4] & 0x07) << 9) | (buf[3] << 1) | ((buf[2] & 0x80) >> 7)) / 100.0;
        
        var valid1 = Convert.ToBoolean((buf[4] & 0x08) >> 3);
        // Each later reading starts 13 bits after the one before, so its offset inside the bytes
        // shifts and the masks change from pair to pair.
        var val1 = ((buf[5] << 4) | ((buf[4] & 0xF0) >> 4)) / 100.0;
        
        var valid2 = Convert.ToBoolean(buf[6] & 0x01);
        var val2 = (((buf[7] & 0x1F) << 7) | ((buf[6] & 0xFE) >> 1)) / 100.0;
        
        var valid3 = Convert.ToBoolean((buf[7] & 0x20) >> 5);
        var val3 = (((buf[9] & 0x03) << 10) | (buf[8] << 2) | ((buf[7] & 0xC0) >> 6)) / 100.0;
        
        var valid4 = Convert.ToBoolean((buf[9] & 0x04) >> 2);
        var val4 = (((buf[10] & 0x7F) << 5) | ((buf[9] & 0xF8) >> 3)) / 100.0;
        
        var valid5 = Convert.ToBoolean((buf[10]& 0x80) >> 7);
        var val5 = (((buf[12] & 0x0F) << 8) | buf[11]) / 100.0;
        
        var valid6 = Convert.ToBoolean((buf[12]& 0x10) >> 4);
        var val6 = (((buf[14] & 0x01) << 11) | (buf[13] << 3) | ((buf[12] & 0xE0) >> 5)) / 100.0;
        
        var valid7 = Convert.ToBoolean((buf[14] & 0x02) >> 1);
        // Reading 7 ends at bit 125, leaving the top two bits of buf[15] unread.
        var val7 = (((buf[15] & 0x3F) << 6) | ((buf[14] & 0xFC) >> 2)) / 100.0;
        
        // These are the same checks as in Serialise; an EhIdx of 3, or a day index of 0 or above
        // 366, rejects the packet.
        if (!SmpmValidateVal(val0) ||
            !SmpmValidateVal(val1) ||
            !SmpmValidateVal(val2) ||
            !SmpmValidateVal(val3) ||
            !SmpmValidateVal(val4) ||
            !SmpmValidateVal(val5) ||
            !SmpmValidateVal(val6) ||
            !SmpmValidateVal(val7) ||
            !SmpmValidateEhIdx(ehIdx) ||
            !SmpmValidateDayIdx(dayIdx))
        {
            return null;
        }

        return new SmpmUl16bHourProfiles(
            dayIdx,
            ehIdx,
            valid0,
            val0,valid1,
            val1,valid2,
            val2,valid3,
            val3,valid4,
            val4,valid5,
            val5,valid6,
            val6,valid7,
            val7);
    }
}
