/*
 * Uplink 16-byte reply for the data-correction short journal, a thin binding of
 * SmpmUl16bShortJournalBase to its own packet ID. Deserialise gathers the clock-validity flag,
 * day, month, year and four events through the base routine and returns a new instance, or null
 * when the routine fails. Serialise passes the same ID to the base writer, so reading and writing
 * agree on the identifier.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ShortJournals.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ShortJournals
{
    /// <summary>
    /// <para>
    /// Ответ пакета 16bit на запрос чтения журнала корректировки.
    /// </para>
    /// </summary>
    public class SmpmUl16bShortJournalDataCorrection : SmpmUl16bShortJournalBase, ISmpmPacket<SmpmPacketsUlId>
    {
        /// <summary>
        /// ID пакета.
        /// </summary>
        public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bShortJournalDataCorrectionId;

        /// <summary>
        /// Параметрический конструктор класса.
        /// </summary>
        /// <param name="rtcState">Достоверность даты времени.</param>
        /// <param name="day">День.</param>
        /// <param name="mon">Месяц.</param>
        /// <param name="year">Год.</param>
        /// <param name="smpmEvents">Массив событий.</param>
        public SmpmUl16bShortJournalDataCorrection(bool rtcState, byte day, byte mon, byte year, SmpmEvent[] smpmEvents)
            : base(rtcState, day, mon, year, smpmEvents)
        {
        }

        /// <summary>
        /// Конструктор без параметров класса.
        /// </summary>
        public SmpmUl16bShortJournalDataCorrection()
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
            // Four event slots go to the base routine, and the resulting packet keeps this same
            // array.
            SmpmEvent[] smpmEvents = new SmpmEvent[4];

            bool result = CommonDeserialise(in buf, size, CmdNum, ref rtcState, ref day, ref mon, ref year, smpmEvents);

            if (!result)
                return null;

            return new SmpmUl16bShortJournalDataCorrection(rtcState, day, mon, year, smpmEvents);
        }

        /// <summary>
        /// The static interface member forwards to the public Deserialise, so calls made through
        /// ISmpmPacket give the same result.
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
