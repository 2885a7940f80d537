/*
 * One short-journal entry, a time value and an event code; the parameterless form starts both at
 * zero.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.ShortJournals.Common;

public class SmpmEvent
{
    public uint TimeFix { get; set; } = 0;
    public byte EventId { get; set; } = 0;

    public SmpmEvent(uint timeFix, byte eventId)
    {
        TimeFix = timeFix;
        EventId = eventId;
    }

    public SmpmEvent() { }
}
