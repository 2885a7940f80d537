/*
 * Short-journal uplink packet for time-correction events. It adds only its command ID to the base
 * class, which packs, unpacks and validates the shared date header and four events.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.ShortJournals.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.ShortJournals;

/// <summary> Коррекция времени /// </summary> 
public class SmpmUl16bShortJournalTimeCorrection : SmpmUl16bShortJournalBase, ISmpmPacket<SmpmPacketsUlId>
{
    public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bShortJournalTimeСorrectionId;

    public SmpmUl16bShortJournalTimeCorrection(bool rtcState, byte day, byte mon, byte year, SmpmEvent[] smpmEvents)
        : base(rtcState, day, mon, year, smpmEvents)
    {
    }
    
    public SmpmPacketsUlId GetSmpmPacketId() => CmdNum;

    public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, uint size)
    {
        var rtcState = false;
        byte day = 0;
        byte mon = 0;
        byte year = 0;
        // Four fresh instances are needed because CommonDeserialise fills existing events in
        // place.
        var smpmEvents = new SmpmEvent[] { new(), new(), new(), new() };
        // On failure the partly filled locals are dropped and null is returned.
        if (!CommonDeserialise(in buf, size, CmdNum, ref rtcState, ref day, ref mon, ref year, smpmEvents)) return null;
        return new SmpmUl16bShortJournalTimeCorrection(rtcState, day, mon, year, smpmEvents);
    }

    public bool Serialise(ref byte[] buf) => CommonSerialise(ref buf, CmdNum);
}
