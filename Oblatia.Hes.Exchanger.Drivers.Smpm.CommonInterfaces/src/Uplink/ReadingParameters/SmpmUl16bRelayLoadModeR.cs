/*
 * Carries a relay load mode as a 3-bit field after the shared read-parameters header. Serialise
 * and Deserialise both run the mode through the same defined-enum check. An undefined mode is
 * therefore never written, and a decoded one is turned into null.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters;

public class SmpmUl16bRelayLoadModeR : SmpmUl16bReadingParametersBase, ISmpmPacket<SmpmPacketsUlId>
{
    public SmpmUl16bRelayLoadModeR(SmpmRelayLoadMode relayLoadMode)
    {
        RelayLoadMode = relayLoadMode;
    }

    public SmpmUl16bRelayLoadModeR()
    {
    }

    public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bReadingParametersId;
    public static ReadSettingNumbers ReadParamNum { get; } = ReadSettingNumbers.RelayLoadMode;
    public SmpmRelayLoadMode RelayLoadMode { get; set; }

    /// <see cref="ISmpmPacket{SmpmPacketsUlId}.GetSmpmPacketId" />
    public SmpmPacketsUlId GetSmpmPacketId()
    {
        return CmdNum;
    }

    private static bool SmpmValidateRelayLoadMode(SmpmRelayLoadMode relayLoadMode)
    {
        // A 3-bit field can hold 0 through 7, and only numbers that are named members of
        // SmpmRelayLoadMode pass, so the rest of that range is refused.
        return Enum.IsDefined(typeof(SmpmRelayLoadMode), relayLoadMode);
    }

    /// <see cref="ISmpmPacket{SmpmPacketsUlId}.Serialise" />
    public bool Serialise(ref byte[] buf)
    {
        bool res = false;
        uint pos = 0;

        if (!SmpmValidateRelayLoadMode(RelayLoadMode))
        {
            return res;
        }

        // Serialization
        pos += CommonSerialize(ref buf, CmdNum, ReadParamNum);
        if (pos == 0) return res;

        pos += SmpmPackField(Convert.ToUInt64(RelayLoadMode), 3, ref buf, pos);

        // This succeeds only when the bit count ends at 23, which is 20 header bits plus the 3-bit
        // field.
        res = pos == 23;
        return res;
    }

    /// <see cref="ISmpmPacket{SmpmPacketsUlId}.Deserialise" />
    public static ISmpmPacket<SmpmPacketsUlId> Deserialise(in byte[] buf, int size)
    {
        int pos = CommonDeserialise(in buf, size, CmdNum, ReadParamNum);
        if (pos == 0) return null;

        // The cast to the enum accepts any number read, which is why the IsDefined test follows
        // before a packet is built.
        var relayLoadMode = (SmpmRelayLoadMode)(int)SmpmGetValFromField(in buf, ref pos, 3);
        if (!SmpmValidateRelayLoadMode(relayLoadMode))
        {
            return null;
        }

        return new SmpmUl16bRelayLoadModeR(relayLoadMode);
    }

    /// <see cref="ISmpmPacket{SmpmPacketsUlId}.GetPacketSize" />
    public int GetPacketSize()
    {
        return 16;
    }
}
