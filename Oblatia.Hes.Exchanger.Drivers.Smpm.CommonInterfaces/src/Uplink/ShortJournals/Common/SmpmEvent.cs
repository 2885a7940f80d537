/*
 * Holds one journal entry, a TimeFix value and an EventId, packed four at a time into each
 * short-journal packet.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ShortJournals.Common
{
    public class SmpmEvent
    {
        public uint TimeFix { get; set; } = 0;

        public byte EventId { get; set; } = 0;

        public SmpmEvent(uint timeFix, byte eventId)
        {
            TimeFix = timeFix;
            EventId = eventId;
        }

        public SmpmEvent()
        {

        }
    }
}
