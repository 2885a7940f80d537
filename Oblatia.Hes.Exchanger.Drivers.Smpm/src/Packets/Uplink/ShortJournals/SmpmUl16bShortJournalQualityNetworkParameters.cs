/*
 * Short-journal uplink packet for information-network quality parameters. It adds only its command
 * ID to the base class, which does all packing, unpacking and validation.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.ShortJournals.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.ShortJournals;

/// <summary> Качественные параметры информационной сети /// </summary> 
public class SmpmUl16bShortJournalQualityNetworkParameters : SmpmUl16bShortJournalBase, ISmpmPacket<SmpmPacketsUlId>
{
    public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bShortJournalQualityNetworkParametersId;

    public SmpmUl16bShortJournalQualityNetworkParameters(bool rtcState, byte day, byte mon, byte year, SmpmEvent[] smpmEvents)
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
        // CommonDeserialise writes into existing event objects rather than creating them, so four
        // fresh instances are supplied.
        var smpmEvents = new SmpmEvent[] { new(), new(), new(), new() };
        // On failure the partly filled locals are dropped and null is returned.
        if (!CommonDeserialise(in buf, size, CmdNum, ref rtcState, ref day, ref mon, ref year, smpmEvents)) return null;
        return new SmpmUl16bShortJournalQualityNetworkParameters(rtcState, day, mon, year, smpmEvents);
    }

    public bool Serialise(ref byte[] buf) => CommonSerialise(ref buf, CmdNum);
}
