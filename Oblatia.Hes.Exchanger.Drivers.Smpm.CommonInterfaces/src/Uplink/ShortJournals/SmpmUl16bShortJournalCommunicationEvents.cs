/*
 * Uplink 16-byte reply for the short journal of communication events. It adds nothing to
 * SmpmUl16bShortJournalBase except its own packet ID, which is used both for the ID check when
 * reading and for writing. Deserialise runs the base routine over the buffer and builds an
 * instance from the flag, date and four events it yields, or returns null if the routine returns
 * false. Serialise delegates entirely to the base.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ShortJournals.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ShortJournals
{
    /// <summary>
    /// <para>
    /// Ответ пакета 16bit на запрос чтения журнала событий УСПД.
    /// </para>
    /// </summary>
    public class SmpmUl16bShortJournalCommunicationEvents : SmpmUl16bShortJournalBase, ISmpmPacket<SmpmPacketsUlId>
    {
        /// <summary>
        /// ID пакета.
        /// </summary>
        public static SmpmPacketsUlId CmdNum { get; } =
            SmpmPacketsUlId.SmpmUl16bShortJournalCommunicationEventsId;

        /// <summary>
        /// Параметрический конструктор класса.
        /// </summary>
        /// <param name="rtcState">Достоверность даты времени.</param>
        /// <param name="day">День.</param>
        /// <param name="mon">Месяц.</param>
        /// <param name="year">Год.</param>
        /// <param name="smpmEvents">Массив событий.</param>
        public SmpmUl16bShortJournalCommunicationEvents(bool rtcState, byte day, byte mon, byte year,
            SmpmEvent[] smpmEvents)
            : base(rtcState, day, mon, year, smpmEvents)
        {
        }

        /// <summary>
        /// Конструктор без параметров класса.
        /// </summary>
        public SmpmUl16bShortJournalCommunicationEvents()
        {
        }

        /// <inheritdoc cref="ISmpmPacket{TEnum}.GetSmpmPacketId" />
        public SmpmPacketsUlId GetSmpmPacketId()
        {
            return CmdNum;
        }

        public static ISmpmPacket<SmpmPacketsUlId> Deserialise(in byte[] buf, int size)
        {
            bool rtcState = false;
            byte day = 0;
            byte mon = 0;
            byte year = 0;
            // The base routine fills four event slots; this array is then handed to the new
            // instance as is.
            SmpmEvent[] smpmEvents = new SmpmEvent[4];

            bool result = CommonDeserialise(in buf, size, CmdNum, ref rtcState, ref day, ref mon, ref year, smpmEvents);

            if (!result)
                return null;

            return new SmpmUl16bShortJournalCommunicationEvents(rtcState, day, mon, year, smpmEvents);
        }

        /// <summary>
        /// The static interface member forwards to the public Deserialise, so generic code that
        /// goes through ISmpmPacket behaves the same.
        /// </summary>
        static ISmpmPacket<SmpmPacketsUlId> ISmpmPacket<SmpmPacketsUlId>.Deserialise(in byte[] buf, int size)
        {
            return Deserialise(in buf, size);
        }


        public bool Serialise(ref byte[] buf)
        {
            return CommonSerialise(ref buf, CmdNum);
        }

        public int GetPacketSize()
        {
            // Size in bytes, whatever the content.
            return 16;
        }
    }
}
