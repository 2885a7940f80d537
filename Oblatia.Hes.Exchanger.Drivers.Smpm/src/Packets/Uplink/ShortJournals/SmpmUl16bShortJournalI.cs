using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.ShortJournals.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.ShortJournals;

/// <summary>
/// Журнал событий, фиксирующих события, отрицательно влияющих на качество учета
/// </summary>
public class SmpmUl16bShortJournalI : SmpmUl16bShortJournalBase, ISmpmPacket<SmpmPacketsUlId>
{
    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="rtcState">Состояние батарейки встроенных в счетчик часов</param>
    /// <param name="day">Число</param>
    /// <param name="mon">Месяц</param>
    /// <param name="year">Год</param>
    /// <param name="smpmEvents">Массив событий</param>
    public SmpmUl16bShortJournalI(bool rtcState, byte day, byte mon, byte year, SmpmEvent[] smpmEvents) : base(rtcState, day, mon, year, smpmEvents)
    {
        
    }
    /// <summary>
    /// Only the id differs from the other short journals; the date and event layout is shared
    /// through the base class.
    /// </summary>
    public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bShortJournalIId;
    public SmpmPacketsUlId GetSmpmPacketId() => CmdNum;
    static ISmpmPacket<SmpmPacketsUlId> ISmpmPacket<SmpmPacketsUlId>.Deserialise(in byte[] buf, uint size) => Deserialise(in buf, size);

    /// <summary>
    /// Десериализация
    /// </summary>
    /// <param name="buf">Буфер данных</param>
    /// <param name="size">Размер буфера</param>
    /// <returns>Представление пакета</returns>
    public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, uint size)
    {
        var rtcState = false;
        byte day = 0;
        byte mon = 0;
        byte year = 0;
        // Four slots are allocated here because CommonDeserialise writes into the caller's array
        // rather than allocating one.
        var smpmEvents = new SmpmEvent[] { new(), new(), new(), new() };
        if (!SmpmUl16bShortJournalBase.CommonDeserialise(in buf, size, CmdNum, ref rtcState, ref day, ref mon, ref year, smpmEvents))
            return null;
        return new SmpmUl16bShortJournalI(rtcState, day, mon, year, smpmEvents);
    }
    public bool Serialise(ref byte[] buf) => CommonSerialise(ref buf, CmdNum);
}
