/*
 * Uplink 16-byte reply for the access-control short journal. All field layout lives in
 * SmpmUl16bShortJournalBase, and this type only binds it to its own packet ID. Deserialise
 * collects the clock-validity flag, date and four events through the base routine and wraps them
 * in a new instance, or returns null when that routine reports failure. Serialise writes through
 * the base with the same ID.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ShortJournals.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ShortJournals
{
    /// <summary>
    /// <para>
    /// Ответ пакета 16bit на запрос чтения журнала контроля доступа.
    /// </para>
    /// </summary>
    public class SmpmUl16bShortJournalAccessControl : SmpmUl16bShortJournalBase, ISmpmPacket<SmpmPacketsUlId>
    {
        /// <summary>
        /// ID пакета.
        /// </summary>
        public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bShortJournalAccessControlId;

        /// <summary>
        /// Параметрический конструктор класса.
        /// </summary>
        /// <param name="rtcState">Достоверность даты времени.</param>
        /// <param name="day">День.</param>
        /// <param name="mon">Месяц.</param>
        /// <param name="year">Год.</param>
        /// <param name="smpmEvents">Массив событий.</param>
        public SmpmUl16bShortJournalAccessControl(bool rtcState, byte day, byte mon, byte year, SmpmEvent[] smpmEvents)
            : base(rtcState, day, mon, year, smpmEvents)
        {
        }

        /// <summary>
        /// Конструктор без параметров класса.
        /// </summary>
        public SmpmUl16bShortJournalAccessControl()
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
            // Four slots are passed to the base routine along with the ref fields, and the new
            // packet receives this same array.
            SmpmEvent[] smpmEvents = new SmpmEvent[4];

            bool result = CommonDeserialise(in buf, size, CmdNum, ref rtcState, ref day, ref mon, ref year, smpmEvents);

            if (!result)
                return null;

            return new SmpmUl16bShortJournalAccessControl(rtcState, day, mon, year, smpmEvents);
        }

        /// <summary>
        /// The interface's static Deserialise is routed to the public one, so code that resolves
        /// the type through ISmpmPacket gets the same result.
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
