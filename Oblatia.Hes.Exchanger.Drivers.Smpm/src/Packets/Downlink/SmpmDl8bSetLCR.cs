/*
 * Builds and parses a downlink packet carrying a one-bit State and an 8-bit RelayId after the
 * 11-bit id header. Serialise packs 20 bits. The static Deserialise reads them back from bytes 1
 * and 2 and returns null on a short size or an id mismatch.
 */
using System;
using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets;
using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Downlink;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Downlink;

public class SmpmDl8bSetLCR : ISmpmPacket<SmpmPacketsDlId>
{
    public SmpmDl8bSetLCR(bool state, byte relayId)
    {
        State = state;
        RelayId = relayId;
    }

    public static SmpmPacketsDlId CmdNum { get; } = SmpmPacketsDlId.SmpmDl8bSetLCRId;

    public bool State { get; set; }

    public byte RelayId { get; set; } //8 bit

    public SmpmPacketsDlId GetSmpmPacketId()
    {
        return CmdNum;
    }

    private static bool SmpmValidateRelayId(uint relayId)
    {
        // The accepted range is the full 8-bit field, matching the RelayId byte.
        return relayId is >= 0 and <= 0xff;
    }

    public bool Serialise(ref byte[] buf)
    {
        var result = false;

        if (!SmpmValidateRelayId(RelayId)) return result;

        uint offSetField = 0;
        // 0x0AA is 170: 42 goes in bits 0-6, a 1 in bit 7, 170 >>> 7 = 1 in bits 8-9 and a 0 in
        // bit 10.
        offSetField += SmpmCommonBase.SmpmPackField((uint)CmdNum & 0x7f, 7, ref buf, offSetField);
        offSetField += SmpmCommonBase.SmpmPackField(0x1, 1, ref buf, offSetField);
        offSetField += SmpmCommonBase.SmpmPackField((uint)CmdNum >>> 7, 2, ref buf, offSetField);
        offSetField += SmpmCommonBase.SmpmPackField(0x0, 1, ref buf, offSetField);
        offSetField += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(State), 1, ref buf, offSetField);
        offSetField += SmpmCommonBase.SmpmPackField(RelayId, 8, ref buf, offSetField);

        // 7 + 1 + 2 + 1 + 1 + 8 = 20, the value of SmpmDl8bSetLCRSize (8 * 20 / 8).
        result = offSetField == (uint)SmpmPacketSizes.SmpmDl8bSetLCRSize;
        return result;
    }

    public static ISmpmPacket<SmpmPacketsDlId> Deserialise(in byte[] buf, uint size)
    {
        if (size < 8) return null;

        var result = SmpmCommonBase.SmpmCheckId(in buf, size, SmpmPacketsDlId.SmpmDl8bSetLCRId,
            SmpmDffType.SmpmDff83);
        if (!result) return null;

        var state = Convert.ToBoolean((buf[1] & 0x08) >> 3);
        // State is bit 11 and RelayId is bits 12-19, so buf[1] = 0xA8 and buf[2] = 0x05 give State
        // true and RelayId 0x5A.
        var relayId = (byte)(((buf[2] & 0x0F) << 4) | ((buf[1] & 0xF0) >> 4));

        if (!SmpmValidateRelayId(relayId))
        {
            return null;
        }

        return new SmpmDl8bSetLCR(state, relayId);
    }
}
