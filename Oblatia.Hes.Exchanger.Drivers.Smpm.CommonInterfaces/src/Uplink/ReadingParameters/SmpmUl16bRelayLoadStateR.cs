/*
 * Carries an on/off relay load state as a single bit after the shared read-parameters header.
 * There is no validation step, since a bool always maps to 0 or 1.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters;

public class SmpmUl16bRelayLoadStateR : SmpmUl16bReadingParametersBase, ISmpmPacket<SmpmPacketsUlId>
{
    public SmpmUl16bRelayLoadStateR(bool relayLoadState)
    {
        RelayLoadState = relayLoadState;
    }

    public SmpmUl16bRelayLoadStateR()
    {
    }

    public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bReadingParametersId;
    public static ReadSettingNumbers ReadParamNum { get; } = ReadSettingNumbers.RelayLoadState;
    public bool RelayLoadState { get; set; }

    /// <see cref="ISmpmPacket{SmpmPacketsUlId}.GetSmpmPacketId" />
    public SmpmPacketsUlId GetSmpmPacketId()
    {
        return CmdNum;
    }

    /// <see cref="ISmpmPacket{SmpmPacketsUlId}.Serialise" />
    public bool Serialise(ref byte[] buf)
    {
        bool res = false;
        uint pos = 0;

        // Serialization
        pos += CommonSerialize(ref buf, CmdNum, ReadParamNum);
        if (pos == 0) return res;

        // Convert.ToUInt64 turns true into 1 and false into 0 for the one-bit field.
        pos += SmpmPackField(Convert.ToUInt64(RelayLoadState), 1, ref buf, pos);

        // This succeeds only when the bit count ends at 21, which is the 20-bit header plus this
        // bit.
        res = pos == 21;
        return res;
    }

    /// <see cref="ISmpmPacket{SmpmPacketsUlId}.Deserialise" />
    public static ISmpmPacket<SmpmPacketsUlId> Deserialise(in byte[] buf, int size)
    {
        int pos = CommonDeserialise(in buf, size, CmdNum, ReadParamNum);
        if (pos == 0) return null;

        // Convert.ToBoolean makes any nonzero value true, so once the header is read, no reply is
        // rejected.
        var relayLoadState = Convert.ToBoolean(SmpmGetValFromField(in buf, ref pos, 1));

        return new SmpmUl16bRelayLoadStateR(relayLoadState);
    }

    /// <see cref="ISmpmPacket{SmpmPacketsUlId}.GetPacketSize" />
    public int GetPacketSize()
    {
        return 16;
    }
}
