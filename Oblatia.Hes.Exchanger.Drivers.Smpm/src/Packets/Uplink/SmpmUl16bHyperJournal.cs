/*
 * Carries a day index and four journal events, each tagged with a journal id. Serialise packs them
 * after the 11-bit id header into exactly 128 bits (16 bytes). Deserialise checks the id with
 * SmpmCheckId, cuts the same fields out of the bytes with masks and shifts, and applies the same
 * range checks before building a new instance.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.ShortJournals.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink;

/// <summary>
/// Pairs a journal id, 5 bits on the wire, with an SmpmEvent whose TimeFix and EventId are packed
/// right after it.
/// </summary>
public class SmpmHyperEvent( byte jrnId, SmpmEvent smpmEvent )
{
    public byte JrnId = jrnId;
    public SmpmEvent SmpmEvent = smpmEvent;
}

public class SmpmUl16bHyperJournal : ISmpmPacket<SmpmPacketsUlId>
{
    public static SmpmPacketsUlId CmdNum => SmpmPacketsUlId.SmpmUl16bHyperJournalId;
    public ushort DayIdx { get; set; }
    public SmpmHyperEvent[] SmpmHyperEvents { get; set; } = new SmpmHyperEvent[4];

    public SmpmUl16bHyperJournal()
    {
        // The four slots start as null and must be filled before Serialise reads them.
        SmpmHyperEvents = new SmpmHyperEvent[4];
    }

    public SmpmUl16bHyperJournal(ushort dayIdx, SmpmHyperEvent[] smpmHyperEvents)
    {
        DayIdx = dayIdx;
        // The array is stored as given; Serialise expects exactly four entries.
        SmpmHyperEvents = smpmHyperEvents;
    }

    public SmpmPacketsUlId GetSmpmPacketId()
    {
        return CmdNum;
    }

    private static bool SmpmValidateHyperJournalTimeFix(uint timeFix)
    {
        // 14-bit field, so 16383 is the largest value that fits.
        return timeFix >= 0 && timeFix <= 16383;
    }

    private static bool SmpmValidateJrnId(byte jrnId)
    {
        // 5-bit field, so 0..31.
        return jrnId >= 0 && jrnId <= 31;
    }

    private static bool SmpmValidateDayIdx(ushort dayIdx)
    {
        return dayIdx >= 1 && dayIdx <= 366;
    }

    public bool Serialise(ref byte[] buf)
    {
        var parseStatus = false;
        if (buf == null) return parseStatus;
        // Only the first four entries are checked; EventId is a byte and fills its 8-bit field
        // without a check.
        if (!SmpmValidateHyperJournalTimeFix(SmpmHyperEvents[0].SmpmEvent.TimeFix) ||
            !SmpmValidateHyperJournalTimeFix(SmpmHyperEvents[1].SmpmEvent.TimeFix) ||
            !SmpmValidateHyperJournalTimeFix(SmpmHyperEvents[2].SmpmEvent.TimeFix) ||
            !SmpmValidateHyperJournalTimeFix(SmpmHyperEvents[3].SmpmEvent.TimeFix) ||
            !SmpmValidateJrnId(SmpmHyperEvents[0].JrnId) ||
            !SmpmValidateJrnId(SmpmHyperEvents[1].JrnId) ||
            !SmpmValidateJrnId(SmpmHyperEvents[2].JrnId) ||
            !SmpmValidateJrnId(SmpmHyperEvents[3].JrnId) ||
            !SmpmValidateDayIdx(DayIdx))
        {
            return parseStatus;
        }

        var pos = 0u;

        pos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(CmdNum) & 0x7F, 7, ref buf, pos);
        pos += SmpmCommonBase.SmpmPackField(1, 1, ref buf, pos);
        pos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(CmdNum) >> 7, 2, ref buf, pos);
        pos += SmpmCommonBase.SmpmPackField(0, 1, ref buf, pos);

        pos += SmpmCommonBase.SmpmPackField(DayIdx, 9, ref buf, pos);

        // Each event takes 27 bits, JrnId (5), TimeFix (14) and EventId (8), starting at bit 20.
        foreach (var smpmHyperEvent in SmpmHyperEvents)
        {
            pos += SmpmCommonBase.SmpmPackField(smpmHyperEvent.JrnId, 5, ref buf, pos);
            pos += SmpmCommonBase.SmpmPackField(smpmHyperEvent.SmpmEvent.TimeFix, 14, ref buf, pos);
            pos += SmpmCommonBase.SmpmPackField(smpmHyperEvent.SmpmEvent.EventId, 8, ref buf, pos);
        }

        // 11 + 9 + 4 × 27 = 128 bits when exactly four entries are packed.
        parseStatus = pos == 128;

        return parseStatus;
    }

    public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, uint size)
    {
        if (size < 16) return null;

        var byteOrBitsStatus =
            SmpmCommonBase.SmpmCheckId<SmpmPacketsUlId>(in buf, size, SmpmPacketsUlId.SmpmUl16bHyperJournalId,
                SmpmDffType.SmpmDff83);
        if (!byteOrBitsStatus) return null;

        var dayIdx = (ushort)(((buf[2] & 0x0F) << 5) | ((buf[1] & 0xF8) >> 3));

        // Event i starts at bit 20 + 27i. For event 0, JrnId is buf[2] bits 4-7 plus buf[3] bit 0,
        // TimeFix is the other 7 bits of buf[3] plus 7 of buf[4], and EventId is the top bit of
        // buf[4] plus 7 of buf[5]. Event 3 ends at bit 127, so its EventId is all of buf[15]. The
        // first SmpmEvent argument is the 14-bit value and the second the 8-bit one.
        SmpmHyperEvent[] smpmHyperEvents =
        [
            new SmpmHyperEvent(
                (byte)(((buf[3] & 0x01) << 4) | ((buf[2] & 0xF0) >> 4)),
                new SmpmEvent(
                    ((uint)(buf[4] & 0x7F) << 7) | (uint)((buf[3] & 0xFE) >> 1),
                    (byte)(((buf[5] & 0x7F) << 1) | ((buf[4] & 0x80) >> 7)))),
            new SmpmHyperEvent(
                (byte)(((buf[6] & 0x0F) << 1) | ((buf[5] & 0x80) >> 7)),
                new SmpmEvent(
                    ((uint)(buf[8] & 0x03) << 12) | ((uint)buf[7] << 4) | (uint)((buf[6] & 0xF0) >> 4),
                    (byte)(((buf[9] & 0x03) << 6) | ((buf[8] & 0xFC) >> 2)))),
            new SmpmHyperEvent(
                (byte)((buf[9] & 0x7C) >> 2),
                new SmpmEvent(
                    ((uint)(buf[11] & 0x1F) << 9) | ((uint)buf[10] << 1) | (uint)((buf[9] & 0x80) >> 7),
                    (byte)(((buf[12] & 0x1F) << 3) | ((buf[11] & 0xE0) >> 5)))),
            new SmpmHyperEvent(
                (byte)(((buf[13] & 0x03) << 3) | ((buf[12] & 0xE0) >> 5)),
                new SmpmEvent(
                    ((uint)buf[14] << 6) | (uint)((buf[13] & 0xFC) >> 2),
                    buf[15])),
        ];

        // Decoded JrnId and TimeFix cannot exceed their field widths, but the 9-bit day index can
        // be 0 or above 366, which rejects the packet.
        if (!SmpmValidateHyperJournalTimeFix(smpmHyperEvents[0].SmpmEvent.TimeFix) ||
            !SmpmValidateHyperJournalTimeFix(smpmHyperEvents[1].SmpmEvent.TimeFix) ||
            !SmpmValidateHyperJournalTimeFix(smpmHyperEvents[2].SmpmEvent.TimeFix) ||
            !SmpmValidateHyperJournalTimeFix(smpmHyperEvents[3].SmpmEvent.TimeFix) ||
            !SmpmValidateJrnId(smpmHyperEvents[0].JrnId) ||
            !SmpmValidateJrnId(smpmHyperEvents[1].JrnId) ||
            !SmpmValidateJrnId(smpmHyperEvents[2].JrnId) ||
            !SmpmValidateJrnId(smpmHyperEvents[3].JrnId) ||
            !SmpmValidateDayIdx(dayIdx))
        {
            return null;
        }

        return new SmpmUl16bHyperJournal(dayIdx, smpmHyperEvents);
    }
}
