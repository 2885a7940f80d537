/*
 * Models a 16-byte uplink packet holding a day-of-year index and four protected-mode programming
 * journal records, and converts it to and from its bit-packed wire form. Serialise range-checks
 * every field, then writes them least-significant bit first through SmpmCommonBase.SmpmPackField.
 * Deserialise checks the size and the SmpmDff83-encoded packet id, extracts the same fields with
 * fixed byte masks and shifts, and checks the ranges again, returning null on any failure. Both
 * sides share one layout: an 11-bit header, 9 bits of day index, then four 27-bit records of
 * journal id (5), time (14) and event id (8).
 */
using System;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ShortJournals.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink;

/// <summary>
/// Пакет журнала об истории программирования в защищенном режиме
/// </summary>
public class SmpmHyperEvent
{
    /// <summary>
    /// Journal identifier, carried in 5 bits, so 0–31.
    /// </summary>
    public byte JrnId;
    public SmpmEvent SmpmEvent;

    public SmpmHyperEvent(byte jrnId, SmpmEvent smpmEvent)
    {
        JrnId = jrnId;
        SmpmEvent = smpmEvent;
    }
}

public class SmpmUl16bHyperJournal : ISmpmPacket<SmpmPacketsUlId>
{
    /// <summary>
    /// Records per packet: 20 header-and-day bits plus 4 × 27 record bits fill exactly 128 bits,
    /// the 16 bytes of the packet.
    /// </summary>
    public const int SmpmHyperEventCount = 4;
    /// <summary>
    /// День года
    /// </summary>
    public ushort DayIdx { get; set; }

    public SmpmHyperEvent[] SmpmHyperEvents { get; set; } = new SmpmHyperEvent[SmpmHyperEventCount];

    /// <summary>
    /// Leaves all four slots null; they must be filled before Serialise, which reads every slot.
    /// </summary>
    public SmpmUl16bHyperJournal()
    {
        SmpmHyperEvents = new SmpmHyperEvent[SmpmHyperEventCount];
    }

    public SmpmUl16bHyperJournal(ushort dayIdx, SmpmHyperEvent[] smpmHyperEvents)
    {
        DayIdx = dayIdx;
        SmpmHyperEvents = smpmHyperEvents;
    }

    /// <summary>
    /// Идентификатор команды
    /// </summary>
    public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bHyperJournalId;

    public SmpmPacketsUlId GetSmpmPacketId()
    {
        return CmdNum;
    }

    /// <summary>
    /// Проверяет  on timeFix
    /// </summary>
    /// <param name="timeFix">timeFix</param>
    /// <returns>true - верен, false - не верен</returns>
    private static bool SmpmValidateHyperJournalTimeFix(uint timeFix)
    {
        // Limit of a 14-bit field: 16383 is 2^14 − 1.
        return (timeFix >= 0) && (timeFix <= 16383);
    }
    /// <summary>
    /// Проверяет  on jrnId
    /// </summary>
    /// <param name="jrnId">JrnId</param>
    /// <returns>true - верен, false - не верен</returns>
    private static bool SmpmValidateJrnId(byte jrnId)
    {
        return (jrnId >= 0) && (jrnId <= 31);
    }

    /// <summary>
    /// Проверяет  on dayIdx
    /// </summary>
    /// <param name="dayIdx">dayIdx</param>
    /// <returns>true - верен, false - не верен</returns>
    private static bool SmpmValidateDayIdx(ushort dayIdx)
    {
        // A 9-bit field can hold up to 511, so 0 and 367–511 are both rejected.
        return (dayIdx >= 1) && (dayIdx <= 366);
    }

    /// <summary>
    /// Сериализация
    /// </summary>
    /// <param name="buf">буфер для заполнения</param>
    /// <returns> true - успех, false - не успех</returns>
    public bool Serialise(ref byte[] buf)
    {
        bool status = false;

        // Bits are ORed into buf, so it must be zero-filled and at least 16 bytes long before this
        // call.
        if (buf == null)
        {
            return status;
        }

        // Ranges are checked first so no value spills into a neighbouring bit field; indexing
        // slots 0–3 requires four non-null records.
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
            return status;
        }

        UInt32 bufferPos = 0;

        // Header bits 0–10 are id bits 0–6, a continuation bit of 1, id bits 7–8, then a 0 stop
        // bit; this is the SmpmDff83 form that SmpmCheckId decodes when reading.
        bufferPos += SmpmCommonBase.SmpmPackField((ulong)CmdNum & 0x07F, 7, ref buf, bufferPos); // CmdId
        bufferPos += SmpmCommonBase.SmpmPackField(1, 1, ref buf, bufferPos); // Two bytes Fmt
        bufferPos += SmpmCommonBase.SmpmPackField(((ulong)CmdNum >> 7), 2, ref buf, bufferPos); // CmdId
        bufferPos += SmpmCommonBase.SmpmPackField(0, 1, ref buf, bufferPos); // Separator
        // Day index occupies bits 11–19.
        bufferPos += SmpmCommonBase.SmpmPackField(DayIdx, 9, ref buf, bufferPos); // dayIdx

        // Each record takes 27 bits in jrnId, time, event order, and record 0 starts at bit 20.
        foreach (var record in SmpmHyperEvents)
        {
            bufferPos += SmpmCommonBase.SmpmPackField(record.JrnId, 5, ref buf, bufferPos); // jrnId
            bufferPos += SmpmCommonBase.SmpmPackField(record.SmpmEvent.TimeFix, 14, ref buf, bufferPos); // Время
            bufferPos += SmpmCommonBase.SmpmPackField(record.SmpmEvent.EventId, 8, ref buf, bufferPos); // Id
        }

        // Success means exactly 128 bits were written.
        status = bufferPos == 128;

        return status;
    }

    /// <summary>
    /// Десериализует сообщение
    /// </summary>
    /// <param name="buf">буфер для Десериализации</param>
    /// <param name="size">размер буфера</param>
    /// <returns>десериализованный объект, в случае ошибки NULL</returns>
    public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, int size)
    {
        // Input shorter than one 16-byte packet is rejected before any byte is read.
        if (size < 16)
        {
            return null;
        }

        // Decodes the SmpmDff83 id from the first 11 bits and requires it to equal this packet's
        // id, which must be non-zero.
        bool status = SmpmCommonBase.SmpmCheckId(in buf, size, CmdNum, SmpmDffType.SmpmDff83);
        if (!status)
        {
            return null;
        }

        ushort dayIdx;
        SmpmHyperEvent[] smpmHyperEvents = new SmpmHyperEvent[4];

        // Bits 11–19 are the top five bits of byte 1 and the low nibble of byte 2. For example,
        // day 100 is written as 4 in the top bits of byte 1 and 3 in byte 2, which gives (3 << 5)
        // | 4 = 100.
        dayIdx = (ushort)(((buf[0 + 2] & 15) << 5) | ((buf[0 + 1] & 248) >> 3));
        // Record 0 spans bits 20–46: jrnId in bits 20–24, time in 25–38, event id in 39–46. Each
        // mask keeps only one field's bits within a shared byte.
        smpmHyperEvents[0]=new SmpmHyperEvent((byte)(((buf[0 + 3] & 1) << 4) | ((buf[0 + 2] & 240) >> 4)),    // jrnId
                                new SmpmEvent(((uint)(buf[0 + 4] & 127) << 7) | ((uint)(buf[0 + 3] & 254) >> 1),  // timeFix
                                                                                    (byte)(((buf[0 + 5] & 127) << 1) | ((buf[0 + 4] & 128) >> 7)))); // eventId
        // Record 1 spans bits 47–73 and begins on the last bit of byte 5.
        smpmHyperEvents[1] = new SmpmHyperEvent((byte)(((buf[0 + 6] & 15) << 1) | ((buf[0 + 5] & 128) >> 7)),    // jrnId
                                        new SmpmEvent(((uint)(buf[0 + 8] & 3) << 12) | (((uint)buf[0 + 7]) << 4) | ((uint)(buf[0 + 6] & 240) >> 4),  // timeFix
                                                                                        (byte)(((buf[0 + 9] & 3) << 6) | (((ushort)(buf[0 + 8] & 252)) >> 2)))); // eventId
        // Record 2 spans bits 74–100; its jrnId lies wholly inside byte 9.
        smpmHyperEvents[2] = new SmpmHyperEvent((byte)((buf[0 + 9] & 124) >> 2),    // jrnId
                                                new SmpmEvent(((uint)(buf[0 + 11] & 31) << 9) | (((uint)buf[0 + 10]) << 1) | ((uint)(buf[0 + 9] & 128) >> 7),  // timeFix
                                                                                                (byte)(((buf[0 + 12] & 31) << 3) | (((ushort)(buf[0 + 11] & 224)) >> 5)))); // eventId
        // Record 3 spans bits 101–127; its event id is the whole of byte 15.
        smpmHyperEvents[3] = new SmpmHyperEvent((byte)(((buf[0 + 13] & 3) << 3) | (((ushort)(buf[0 + 12] & 224)) >> 5)),    // jrnId
                                                new SmpmEvent((((uint)buf[0 + 14]) << 6) | ((uint)(buf[0 + 13] & 252) >> 2),  // timeFix
                                                                                                buf[0 + 15])); // eventId

        // These are the same range checks as Serialise; for example, day bits that decode to 0 or
        // 400 make the result null.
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

    /// <summary>
    /// Получение размера пакета
    /// </summary>
    /// <returns>Размер пакета</returns>
    public int GetPacketSize()
    {
        // A fixed size that matches the 128-bit layout.
        return 16;
    }
}
