/*
 * Short-journal packet keyed by SmpmUl16bShortJournalTimeСorrectionId. Its date header, its four
 * SmpmEvent entries and their bit layout are all handled by SmpmUl16bShortJournalBase, and this
 * class only binds the id to the shared encode and decode calls.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ShortJournals.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ShortJournals
{
    /// <summary>
    /// This packet corresponds to a short journal of one of the journal type
    /// </summary>
    public class SmpmUl16bShortJournalTimeCorrection : SmpmUl16bShortJournalBase, ISmpmPacket<SmpmPacketsUlId>
    {
        public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bShortJournalTimeСorrectionId;

        public SmpmPacketsUlId GetSmpmPacketId() => CmdNum;

        public SmpmUl16bShortJournalTimeCorrection(bool rtcState,
            byte day,
            byte mon, byte year, SmpmEvent[] smpmEvents)
           : base(rtcState, day, mon, year, smpmEvents)
        { }

        public SmpmUl16bShortJournalTimeCorrection()
        {

        }

        /// <summary>
        /// Slots start null and are populated with new events by CommonDeserialise. Returns null
        /// when that routine rejects the size, the packet id or a field range.
        /// </summary>
        public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, int size)
        {
            bool rtcState = default;

            byte day = 0;
            byte mon = 0;
            byte year = 0;
            SmpmEvent[] smpmEvents = new SmpmEvent[4];

            bool isSuccess = CommonDeserialise(in buf, size, CmdNum,
                ref rtcState, ref day, ref mon, ref year, smpmEvents);
            if (!isSuccess)
                return null;

            return new SmpmUl16bShortJournalTimeCorrection(rtcState, day, mon, year, smpmEvents);
        }

        /// <summary>
        /// The base result is false when a field is out of range or the written width differs from
        /// 127 bits.
        /// </summary>
        public bool Serialise(ref byte[] buf)
        {
            return CommonSerialise(ref buf, CmdNum);
        }

        /// <summary>
        /// Constant byte length of this packet on the wire.
        /// </summary>
        public int GetPacketSize() => 16;
    }
}
