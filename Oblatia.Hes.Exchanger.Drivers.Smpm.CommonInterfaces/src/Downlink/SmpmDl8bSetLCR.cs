/*
 * Encodes and decodes a short downlink packet that holds one State flag and an 8-bit RelayId after
 * the common header. Serialise packs with SmpmPackField and expects 20 bits in total, and
 * Deserialise checks DlShortSize and the header id before it unpacks the same bits by hand.
 */
using System;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink;

public class SmpmDl8bSetLCR : ISmpmPacket<SmpmPacketsDlId>
{
    public SmpmDl8bSetLCR(bool state, byte relayId)
    {
        State = state;
        RelayId = relayId;
    }

    public bool State { get; set; }
    public byte RelayId { get; set; }

    public static SmpmPacketsDlId CmdNum { get; } = SmpmPacketsDlId.SmpmDl8bSetLCRId;

    public SmpmPacketsDlId GetSmpmPacketId()
        => CmdNum;

    /// <summary>
    /// Every byte lies in 0 to 255, so this accepts any RelayId.
    /// </summary>
    private static bool SmpmValidateRelayId(uint relayId) 
    {
        return relayId >= 0 && relayId <= 255;
    }

    /// <summary>
    /// The header takes bits 0 to 10, State bit 11 and RelayId bits 12 to 19, so a true result
    /// means exactly 20 bits were written.
    /// </summary>
    public bool Serialise(ref byte[] buf)
    {
        var result = false;

        if (!SmpmValidateRelayId(RelayId))
        {
            return result;
        }

        uint bitPos = 0;

        //Dl logic id
        bitPos += SmpmCommonBase.SmpmPackField((uint)CmdNum & 0x7F, SmpmCommonBase.CmdNumLowerPartLength, ref buf, bitPos);
        //phyId bit
        bitPos += SmpmCommonBase.SmpmPackField(1, SmpmCommonBase.PhyIdLength, ref buf, bitPos);
        //Dl logic id
        bitPos += SmpmCommonBase.SmpmPackField(((uint)CmdNum >> 7), SmpmCommonBase.CmdNumHigherPartLength, ref buf, bitPos);
        //empty bit
        bitPos += SmpmCommonBase.SmpmPackField(0, 1, ref buf, bitPos);

        //State
        bitPos += SmpmCommonBase.SmpmPackField(Convert.ToUInt64(State), 1, ref buf, bitPos);
        //RelayId
        bitPos += SmpmCommonBase.SmpmPackField(RelayId, 8, ref buf, bitPos);

        result = bitPos == 20;

        return result;
    }

    /// <summary>
    /// Returns null when size is below DlShortSize or SmpmCheckId rejects the header.
    /// </summary>
    public static ISmpmPacket<SmpmPacketsDlId>? Deserialise(in byte[] buf, int size)
    {
        if (size < SmpmCommonBase.DlShortSize) return null;

        bool res = false;

        //check logic id
        res = SmpmCommonBase.SmpmCheckId(in buf, size, SmpmPacketsDlId.SmpmDl8bSetLCRId, SmpmDffType.SmpmDff83);
        if (!res) return null;

        //state
        bool state = Convert.ToBoolean((buf[1] & 0x08) >> 3);
        //RelayId
        byte relayId = (byte)((buf[2] & 0x0F) << 4 | (buf[1] & 0xF0) >> 4);
        // State is bit 3 of byte 1, and RelayId takes its low nibble from the top of byte 1 and
        // its high nibble from the bottom of byte 2. Byte 1 = 0xA8 and byte 2 = 0x03 give State
        // true and RelayId 0x3A, that is 58.
        if (!SmpmValidateRelayId(relayId))
        {
            return null;
        }
        return new SmpmDl8bSetLCR(state, relayId);
    }

    public int GetPacketSize()
    {
        return SmpmCommonBase.DlShortSize;
    }
}
