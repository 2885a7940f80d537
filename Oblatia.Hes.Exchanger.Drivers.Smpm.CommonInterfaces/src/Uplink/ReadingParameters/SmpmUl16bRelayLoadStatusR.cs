/*
 * Carries a relay load status as a 2-bit field after the shared read-parameters header. Serialise
 * validates the status, writes the header, packs the field and checks the final bit count.
 * Deserialise follows the same order and applies the same check to the decoded number.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters;

public class SmpmUl16bRelayLoadStatusR : SmpmUl16bReadingParametersBase, ISmpmPacket<SmpmPacketsUlId>
{
    public SmpmUl16bRelayLoadStatusR(SmpmRelayLoadStatus relayLoadStatus)
    {
        RelayLoadStatus = relayLoadStatus;
    }

    public SmpmUl16bRelayLoadStatusR()
    {
    }

    public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bReadingParametersId;
    public static ReadSettingNumbers ReadParamNum { get; } = ReadSettingNumbers.RelayLoadStatus;
    public SmpmRelayLoadStatus RelayLoadStatus { get; set; }

    /// <see cref="ISmpmPacket{SmpmPacketsUlId}.GetSmpmPacketId" />
    public SmpmPacketsUlId GetSmpmPacketId()
    {
        return CmdNum;
    }

    private static bool SmpmValidateRelayLoadStatus(SmpmRelayLoadStatus relayLoadStatus)
    {
        // Two bits give 0 through 3, and only numbers defined in SmpmRelayLoadStatus are accepted,
        // when writing as well as when reading.
        return Enum.IsDefined(typeof(SmpmRelayLoadStatus), relayLoadStatus);
    }

    /// <see cref="ISmpmPacket{SmpmPacketsUlId}.Serialise" />
    public bool Serialise(ref byte[] buf)
    {
        bool res = false;
        uint pos = 0;

        if (!SmpmValidateRelayLoadStatus(RelayLoadStatus))
        {
            return res;
        }

        // Serialization
        pos += CommonSerialize(ref buf, CmdNum, ReadParamNum);
        // Zero is the failure value of the header write, so the field is not packed.
        if (pos == 0) return res;

        pos += SmpmPackField(Convert.ToUInt64(RelayLoadStatus), 2, ref buf, pos);

        // The expected total is 22 bits: 20 for the header and 2 for the status.
        res = pos == 22;
        return res;
    }

    /// <see cref="ISmpmPacket{SmpmPacketsUlId}.Deserialise" />
    public static ISmpmPacket<SmpmPacketsUlId> Deserialise(in byte[] buf, int size)
    {
        int pos = CommonDeserialise(in buf, size, CmdNum, ReadParamNum);
        if (pos == 0) return null;

        // The cast to the enum accepts any number, so the check below is what turns an unknown
        // status into null.
        var relayLoadStatus = (SmpmRelayLoadStatus)(int)SmpmGetValFromField(in buf, ref pos, 2);
        if (!SmpmValidateRelayLoadStatus(relayLoadStatus))
        {
            return null;
        }

        return new SmpmUl16bRelayLoadStatusR(relayLoadStatus);
    }

    /// <see cref="ISmpmPacket{SmpmPacketsUlId}.GetPacketSize" />
    public int GetPacketSize()
    {
        return 16;
    }
}
