/*
 * Models a 16-byte uplink packet of eight energy increments for one day, each with its own valid
 * flag, plus a day-of-year index and a rounding index, and converts it to and from a bit-packed
 * wire form. Serialise range-checks the values, then writes an 11-bit SmpmDff83 header, the day (9
 * bits), the rounding index (2 bits) and eight pairs of a valid bit and a 12-bit value scaled by
 * 100, for 126 bits in all. Deserialise requires 16 bytes and a matching id, reads the same
 * positions with byte masks, divides each value by 100 and repeats the range checks, returning
 * null on failure.
 */
using System;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink;

/// <summary>
/// Обычные строки пакета "Hourly Profiles"
/// </summary>
public class SmpmUl16bHourProfiles : ISmpmPacket<SmpmPacketsUlId>
{
    /// <summary>
    /// Stores the arguments as given, with heIdx going to EhIdx; no range check happens until
    /// Serialise.
    /// </summary>
    public SmpmUl16bHourProfiles(ushort dayIdx,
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

    /// <summary>
    /// Leaves DayIdx at 0, which Serialise rejects until a day of 1–366 is set.
    /// </summary>
    public SmpmUl16bHourProfiles()
    {
    }

    /// <summary>
    /// День года
    /// </summary>
    public ushort DayIdx { get; set; }

    /// <summary>
    /// Индекс округления для строки EH
    /// </summary>
    public byte EhIdx { get; set; }

    /// <summary>
    /// Валидность параметра Val0
    /// </summary>
    public bool Valid0 { get; set; }

    /// <summary>
    /// Приращение энергии
    /// </summary>
    public double Val0 { get; set; }

    /// <summary>
    /// Валидность параметра Val1
    /// </summary>
    public bool Valid1 { get; set; }

    /// <summary>
    /// Приращение энергии
    /// </summary>
    public double Val1 { get; set; }

    /// <summary>
    /// Валидность параметра Val2
    /// </summary>
    public bool Valid2 { get; set; }

    /// <summary>
    /// Приращение энергии
    /// </summary>
    public double Val2 { get; set; }

    /// <summary>
    /// Валидность параметра Val3
    /// </summary>
    public bool Valid3 { get; set; }

    /// <summary>
    /// Приращение энергии
    /// </summary>
    public double Val3 { get; set; }

    /// <summary>
    /// Валидность параметра Val4
    /// </summary>
    public bool Valid4 { get; set; }

    /// <summary>
    /// Приращение энергии
    /// </summary>
    public double Val4 { get; set; }

    /// <summary>
    /// Валидность параметра Val5
    /// </summary>
    public bool Valid5 { get; set; }

    /// <summary>
    /// Приращение энергии
    /// </summary>
    public double Val5 { get; set; }

    /// <summary>
    /// Валидность параметра Val6
    /// </summary>
    public bool Valid6 { get; set; }

    /// <summary>
    /// Приращение энергии
    /// </summary>
    public double Val6 { get; set; }

    /// <summary>
    /// Валидность параметра Val7
    /// </summary>
    public bool Valid7 { get; set; }

    /// <summary>
    /// Приращение энергии
    /// </summary>
    public double Val7 { get; set; }

    /// <summary>
    /// Идентификатор команды
    /// </summary>
    public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bHourProfilesId;

    /// <summary>
    /// Проверяет DayIdx
    /// </summary>
    /// <param name="dayIdx">DayIdx</param>
    /// <returns>true - верен, false - не верен</returns>
    private static bool SmpmValidateDayIdx(ushort dayIdx)
    {
        // A 9-bit field, so 0 and 367–511 are both rejected.
        return (dayIdx >= 1) && (dayIdx <= 366);
    }

    /// <summary>
    /// Проверяет EhIdx
    /// </summary>
    /// <param name="ehIdx">EhIdx</param>
    /// <returns>true - верен, false - не верен</returns>
    private static bool SmpmValidateEhIdx(byte ehIdx)
    {
        // A 2-bit field; its raw value 3 is rejected.
        return (ehIdx >= 0) && (ehIdx <= 2);
    }

    /// <summary>
    /// Проверяет Val0-7
    /// </summary>
    /// <param name="val0">Val0</param>
    /// <returns>true - верен, false - не верен</returns>
    private static bool SmpmValidateVal(double val0)
    {
        // Values travel as whole hundredths in 12 bits, so 40.95 (raw 4095) is the largest.
        // Negatives fail, and NaN fails too because every comparison with it is false.
        return (val0 >= 0) && (val0 <= 40.95);
    }

    /// <summary>
    /// Сериализация
    /// </summary>
    /// <param name="buf">буфер для заполнения</param>
    /// <returns> true - успех, false - не успех</returns>
    public bool Serialise(ref byte[] buf)
    {
        bool status = false;

        // Bits are ORed into buf, so it must be zero-filled and at least 16 bytes long; bits 126
        // and 127 are never written.
        if (buf == null)
        {
            return status;
        }

        // Each value is checked whatever its Valid flag says, so a reading flagged as invalid
        // still needs an in-range value.
        if (!SmpmValidateVal(Val0) ||
            !SmpmValidateVal(Val1) ||
            !SmpmValidateVal(Val2) ||
            !SmpmValidateVal(Val3) ||
            !SmpmValidateVal(Val4) ||
            !SmpmValidateVal(Val5) ||
            !SmpmValidateVal(Val6) ||
            !SmpmValidateVal(Val7) ||
            !SmpmValidateEhIdx(EhIdx) ||
            !SmpmValidateDayIdx(DayIdx))
        {
            return status;
        }

        UInt32 bufferPos = 0;

        // Header bits 0–10 are id bits 0–6, a continuation bit of 1, id bits 7–8 and a 0 stop bit,
        // the SmpmDff83 form that SmpmCheckId reads back.
        bufferPos += SmpmCommonBase.SmpmPackField((ulong)CmdNum & 0x07F, 7, ref buf, bufferPos); // CmdId
        bufferPos += SmpmCommonBase.SmpmPackField(1, 1, ref buf, bufferPos); // Two bytes Fmt
        bufferPos += SmpmCommonBase.SmpmPackField(((ulong)CmdNum >> 7), 2, ref buf, bufferPos); // CmdId
        bufferPos += SmpmCommonBase.SmpmPackField(0, 1, ref buf, bufferPos); // Separator
        bufferPos += SmpmCommonBase.SmpmPackField(DayIdx, 9, ref buf, bufferPos); // Day idx
        // Occupies bits 20–21, after the day index in bits 11–19.
        bufferPos += SmpmCommonBase.SmpmPackField(EhIdx, 2, ref buf, bufferPos); // Eh idx
        // From here each slot is a valid bit followed by a 12-bit value, and slot n starts at bit
        // 22 + 13n.
        bufferPos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Valid0), 1, ref buf, bufferPos); // Valid0
        // Convert.ToUInt64 rounds to the nearest integer rather than truncating, so a product of
        // 1233.9999 still stores 1234.
        bufferPos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Val0 * 100), 12, ref buf, bufferPos); // Val0
        bufferPos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Valid1), 1, ref buf, bufferPos); // Valid1
        bufferPos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Val1 * 100), 12, ref buf, bufferPos); // Val1
        bufferPos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Valid2), 1, ref buf, bufferPos); // Valid2
        bufferPos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Val2 * 100), 12, ref buf, bufferPos); // Val2
        bufferPos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Valid3), 1, ref buf, bufferPos); // Valid3
        bufferPos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Val3 * 100), 12, ref buf, bufferPos); // Val3
        bufferPos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Valid4), 1, ref buf, bufferPos); // Valid4
        bufferPos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Val4 * 100), 12, ref buf, bufferPos); // Val4
        bufferPos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Valid5), 1, ref buf, bufferPos); // Valid5
        bufferPos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Val5 * 100), 12, ref buf, bufferPos); // Val5
        bufferPos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Valid6), 1, ref buf, bufferPos); // Valid6
        bufferPos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Val6 * 100), 12, ref buf, bufferPos); // Val6
        bufferPos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Valid7), 1, ref buf, bufferPos); // Valid7
        // Val7 ends at bit 125.
        bufferPos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Val7 * 100), 12, ref buf, bufferPos); // Val7

        // 11 + 9 + 2 + 8 × 13 = 126 bits is the only total that succeeds.
        status = bufferPos == 126;

        return status;
    }

    public SmpmPacketsUlId GetSmpmPacketId()
    {
        return CmdNum;
    }

    /// <summary>
    /// Десериализует сообщение
    /// </summary>
    /// <param name="buf">буфер для Десериализации</param>
    /// <param name="size">размер буфера</param>
    /// <returns>десериализованный объект, в случае ошибки NULL</returns>
    public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, int size)
    {
        // Input shorter than one packet is rejected before any byte is read.
        if (size < 16)
        {
            return null;
        }

        // Requires the SmpmDff83 id in the first 11 bits to equal this packet's id, which must be
        // non-zero.
        bool status = SmpmCommonBase.SmpmCheckId(in buf, size, CmdNum, SmpmDffType.SmpmDff83);
        if (!status)
        {
            return null;
        }

        ushort dayIdx;
        byte heIdx;
        bool val0Valid;
        double val0Double;
        bool val1Valid;
        double val1Double;
        bool val2Valid;
        double val2Double;
        bool val3Valid;
        double val3Double;
        bool val4Valid;
        double val4Double;
        bool val5Valid;
        double val5Double;
        bool val6Valid;
        double val6Double;
        bool val7Valid;
        double val7Double;

        // Bits 11–19: the top five bits of byte 1 and the low four bits of byte 2.
        dayIdx = (ushort)(((buf[0 + 2] & 15) << 5) | ((buf[0 + 1] & 248) >> 3));
        // Bits 20–21, in the middle of byte 2.
        heIdx = (byte)((buf[0 + 2] & 48) >> 4);
        // Bit 22, the second-highest bit of byte 2.
        val0Valid = Convert.ToBoolean((buf[0 + 2] & 64) >> 6);
        // Bits 23–34: bit 7 of byte 2 gives value bit 0, all of byte 3 gives bits 1–8, and the low
        // three bits of byte 4 give bits 9–11. For example, raw 1234 divides to 12.34.
        val0Double = ((((buf[0 + 4] & 7) << 9) | (buf[0 + 3] << 1) | ((buf[0 + 2] & 128) >> 7)) *1.0) / 100;
        // Bit 35, between Val0 and Val1 in byte 4.
        val1Valid = Convert.ToBoolean((buf[0 + 4] & 8) >> 3);
        // Bits 36–47: the high nibble of byte 4 followed by all of byte 5.
        val1Double = ((((buf[0 + 5] << 4) | (buf[0 + 4] & 240) >> 4)) * 1.0) / 100;
        // Bit 48, the lowest bit of byte 6.
        val2Valid = Convert.ToBoolean(buf[0 + 6] & 1);
        // Bits 49–60: the upper seven bits of byte 6 and the low five bits of byte 7.
        val2Double = ((((buf[0 + 7] & 31) << 7) | ((buf[0 + 6] & 254) >> 1)) * 1.0) / 100;
        val3Valid = Convert.ToBoolean((buf[0 + 7] & 32) >> 5);
        // Bits 62–73, spread over bytes 7, 8 and 9.
        val3Double = ((((buf[0 + 9] & 3) << 10) | (buf[0 + 8] << 2) | ((buf[0 + 7] & 192) >> 6))*1.0) / 100;
        val4Valid = Convert.ToBoolean((buf[0 + 9] & 4) >> 2);
        // Bits 75–86: the top five bits of byte 9 and the low seven bits of byte 10.
        val4Double = ((((buf[0 + 10] & 127) << 5) | ((buf[0 + 9] & 248) >> 3)) * 1.0) / 100;
        val5Valid = Convert.ToBoolean((buf[0 + 10] & 128) >> 7);
        // Bits 88–99: byte 11 supplies the low eight value bits.
        val5Double = ((((buf[0 + 12] & 15) << 8) | (buf[0 + 11])) * 1.0) / 100;
        val6Valid = Convert.ToBoolean((buf[0 + 12] & 16) >> 4);
        // Bits 101–112, spread over bytes 12, 13 and 14.
        val6Double = ((((buf[0 + 14] & 1) << 11) | (buf[0 + 13] << 3) | ((buf[0 + 12] & 224) >> 5))*1.0) / 100;
        val7Valid = Convert.ToBoolean((buf[0 + 14] & 2) >> 1);
        // Bits 114–125; the top two bits of byte 15 are ignored.
        val7Double = ((((buf[0 + 15] & 63) << 6) | ((buf[0 + 14] & 252) >> 2)) * 1.0) / 100;

        // A day of 0 or above 366, or a rounding index of 3, makes the result null.
        if (!SmpmValidateVal(val0Double) ||
            !SmpmValidateVal(val1Double) ||
            !SmpmValidateVal(val2Double) ||
            !SmpmValidateVal(val3Double) ||
            !SmpmValidateVal(val4Double) ||
            !SmpmValidateVal(val5Double) ||
            !SmpmValidateVal(val6Double) ||
            !SmpmValidateVal(val7Double) ||
            !SmpmValidateEhIdx(heIdx) ||
            !SmpmValidateDayIdx(dayIdx))
        {
            return null;
        }

        // Valid flags are returned as read, and a false flag leaves its value unchanged.
        return new SmpmUl16bHourProfiles(dayIdx, heIdx, val0Valid, val0Double, val1Valid, val1Double,
                                                val2Valid, val2Double, val3Valid, val3Double, val4Valid, val4Double,
                                                val5Valid, val5Double, val6Valid, val6Double, val7Valid, val7Double);
    }

    /// <summary>
    /// Получение размера пакета
    /// </summary>
    /// <returns>Размер пакета</returns>
    public int GetPacketSize()
    {
        // A fixed 16 bytes, although only 126 bits carry data.
        return 16;
    }
}
