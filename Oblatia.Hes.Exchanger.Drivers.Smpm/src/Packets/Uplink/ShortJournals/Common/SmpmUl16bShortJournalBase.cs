/*
 * Holds the date header and four events that every short-journal uplink packet shares, and packs
 * them into one 127-bit frame. CommonSerialise validates the date and each event's time, then
 * writes the command ID split around fixed bits, followed by the RTC flag, day, month, year and
 * four pairs of 17-bit time and 8-bit event ID. CommonDeserialise needs at least 16 bytes and a
 * header that passes SmpmCheckId. It decodes the same bit positions into the caller's ref
 * variables and event objects, then applies the same range checks.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.ShortJournals.Common;

/// <summary> Короткий журнал см. спецификацию /// </summary> 
public abstract class SmpmUl16bShortJournalBase
{
    public bool RtcState { get; set; }
    public byte Day { get; set; }
    public byte Mon { get; set; }
    public byte Year { get; set; }
    /// <summary>
    /// CommonSerialise reads entries 0 to 3, so the array must hold four non-null events; new
    /// SmpmEvent[4] here holds four nulls until they are replaced.
    /// </summary>
    public SmpmEvent[] SmpmEvents { get; set; } = new SmpmEvent[4];

    public SmpmUl16bShortJournalBase() { SmpmEvents = new SmpmEvent[4]; }

    public SmpmUl16bShortJournalBase(bool rtcState, byte day, byte mon, byte year, SmpmEvent[] smpmEvents)
    {
        RtcState = rtcState;
        Day = day;
        Mon = mon;
        Year = year;
        SmpmEvents = smpmEvents;
    }

    private static bool SmpmValidateDay(byte day) => day is >= 1 and <= 31;
    private static bool SmpmValidateMonth(uint month) => month is >= 1 and <= 12;
    /// <summary>
    /// A 6-bit field holds at most 63; values below 12 are rejected as well.
    /// </summary>
    private static bool SmpmValidateShortJournalYear(byte year) => year is >= 12 and <= 63;
    /// <summary>
    /// 131071 is 2^17 - 1, the largest value the 17-bit time field holds.
    /// </summary>
    private static bool SmpmValidateTimeFix(uint timeFix) => timeFix is >= 0 and <= 131071;

    public bool CommonSerialise(ref byte[] buf, SmpmPacketsUlId cmdNum)
    {
        if (!SmpmValidateDay(Day) ||
            !SmpmValidateMonth(Mon) ||
            !SmpmValidateShortJournalYear(Year) ||
            !SmpmValidateTimeFix(SmpmEvents[0].TimeFix) ||
            !SmpmValidateTimeFix(SmpmEvents[1].TimeFix) ||
            !SmpmValidateTimeFix(SmpmEvents[2].TimeFix) ||
            !SmpmValidateTimeFix(SmpmEvents[3].TimeFix))
        {
            return false;
        }

        uint offsetBits = 0;
        // The command ID is split: its low 7 bits come first, then a fixed 1 bit, then the bits
        // above 7 in a 2-bit field, then a fixed 0. An ID of 0x105 therefore packs as 0x05, 1, 2,
        // 0.
        offsetBits += SmpmCommonBase.SmpmPackField((ulong)cmdNum & 0x7F, 7, ref buf, offsetBits);
        offsetBits += SmpmCommonBase.SmpmPackField(1, 1, ref buf, offsetBits);
        offsetBits += SmpmCommonBase.SmpmPackField((ulong)cmdNum >> 7, 2, ref buf, offsetBits);
        offsetBits += SmpmCommonBase.SmpmPackField(0, 1, ref buf, offsetBits);
        offsetBits += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(RtcState), 1, ref buf, offsetBits);
        offsetBits += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Day), 5, ref buf, offsetBits);
        offsetBits += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Mon), 4, ref buf, offsetBits);
        offsetBits += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(Year), 6, ref buf, offsetBits);
        offsetBits += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(SmpmEvents[0].TimeFix), 17, ref buf, offsetBits);
        offsetBits += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(SmpmEvents[0].EventId), 8, ref buf, offsetBits);
        offsetBits += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(SmpmEvents[1].TimeFix), 17, ref buf, offsetBits);
        offsetBits += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(SmpmEvents[1].EventId), 8, ref buf, offsetBits);
        offsetBits += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(SmpmEvents[2].TimeFix), 17, ref buf, offsetBits);
        offsetBits += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(SmpmEvents[2].EventId), 8, ref buf, offsetBits);
        offsetBits += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(SmpmEvents[3].TimeFix), 17, ref buf, offsetBits);
        offsetBits += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(SmpmEvents[3].EventId), 8, ref buf, offsetBits);

        // 11 header bits, 1 RTC bit, 15 date bits and 4 × 25 event bits total 127, which fits the
        // 16-byte frame.
        return offsetBits == 127;
    }

    protected static bool CommonDeserialise(
        in byte[] buf,
        uint size,
        SmpmPacketsUlId cmdNum,
        ref bool rtcState,
        ref byte day,
        ref byte mon,
        ref byte year,
        SmpmEvent[] smpmEvents)
    {
        // The frame spans bytes 0 to 15, so anything shorter is refused before any byte is read.
        if (size < 16) return false;

        var isCorrectHeader = SmpmCommonBase.SmpmCheckId(in buf, size, cmdNum, SmpmDffType.SmpmDff83);
        if (!isCorrectHeader) return false;

        // The RTC flag is bit 11, bit 3 of buf[1]. Day spans bits 12 to 16, month 17 to 20 and
        // year 21 to 26. buf[1] = 0x58, buf[2] = 0x87 and buf[3] = 0x03 give RTC true, day (1 <<
        // 4) | 5 = 21, month 3 and year (3 << 3) | 4 = 28.
        rtcState = Convert.ToBoolean((buf[1] & 0x08) >> 3);
        day = (byte)(((buf[2] & 0x01) << 4) | ((buf[1] & 0xF0) >> 4));
        mon = (byte)((buf[2] & 0x1E) >> 1);
        year = (byte)(((buf[3] & 0x07) << 3) | ((buf[2] & 0xE0) >> 5));
        // Each event takes 25 bits starting at bit 27, so each one slides one bit further past a
        // byte boundary. That is why the masks widen from 0xF to 0x7F.
        smpmEvents[0].TimeFix = (uint)(((buf[5] & 0xF) << 13) | (buf[4] << 5) | ((buf[3] & 0xF8) >> 3));
        smpmEvents[0].EventId = (byte)(((buf[6] & 0xF) << 4) | ((buf[5] & 0xF0) >> 4));
        smpmEvents[1].TimeFix = (uint)(((buf[8] & 0x1F) << 12) | (buf[7] << 4) | ((buf[6] & 0xF0) >> 4));
        smpmEvents[1].EventId = (byte)(((buf[9] & 0x1F) << 3) | ((buf[8] & 0xE0) >> 5));
        smpmEvents[2].TimeFix = (uint)(((buf[11] & 0x3F) << 11) | (buf[10] << 3) | ((buf[9] & 0xE0) >> 5));
        smpmEvents[2].EventId =  (byte)(((buf[12] & 0x3F) << 2) | ((buf[11] & 0xC0) >> 6));
        smpmEvents[3].TimeFix = (uint)(((buf[14] & 0x7F) << 10) | (buf[13] << 2) | ((buf[12] & 0xC0) >> 6));
        smpmEvents[3].EventId =  (byte)(((buf[15] & 0x7F) << 1) | ((buf[14] & 0x80) >> 7));

        // The ref outputs and event objects are already written when these checks run; on false
        // the caller must discard them.
        if (!SmpmValidateDay(day) ||
            !SmpmValidateMonth(mon) ||
            !SmpmValidateShortJournalYear(year) ||
            !SmpmValidateTimeFix(smpmEvents[0].TimeFix) ||
            !SmpmValidateTimeFix(smpmEvents[1].TimeFix) ||
            !SmpmValidateTimeFix(smpmEvents[2].TimeFix) ||
            !SmpmValidateTimeFix(smpmEvents[3].TimeFix))
        {
            return false;
        }
        
        return true;
    }
}
