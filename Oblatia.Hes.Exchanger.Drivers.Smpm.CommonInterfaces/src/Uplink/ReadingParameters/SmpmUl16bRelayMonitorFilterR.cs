/*
 * Carries one 32-bit value after the shared read-parameters header. Neither direction validates
 * it, since every uint fits the field.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters;

public class SmpmUl16bRelayMonitorFilterR : SmpmUl16bReadingParametersBase, ISmpmPacket<SmpmPacketsUlId>
{
    /// <summary>
    /// Unlike the other reply types in this group, there is no parameterless constructor, so the
    /// value must be supplied when one is built.
    /// </summary>
    public SmpmUl16bRelayMonitorFilterR(uint val)
    {
        Val = val;
    }

    public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bReadingParametersId;
    public static ReadSettingNumbers ReadParamNum { get; } = ReadSettingNumbers.RelayMonitorFilter;
    public uint Val { get; set; }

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

        pos += SmpmPackField(Val, 32, ref buf, pos);

        // This succeeds when the bit count ends at 52, which is 20 header bits plus the 32-bit
        // value.
        res = pos == 52;
        return res;
    }

    /// <see cref="ISmpmPacket{SmpmPacketsUlId}.Deserialise" />
    public static ISmpmPacket<SmpmPacketsUlId> Deserialise(in byte[] buf, int size)
    {
        int pos = CommonDeserialise(in buf, size, CmdNum, ReadParamNum);
        if (pos == 0) return null;

        // The cast keeps the low 32 bits, which is the full width of this field.
        var val = (uint)SmpmGetValFromField(in buf, ref pos, 32);
        return new SmpmUl16bRelayMonitorFilterR(val);
    }

    /// <see cref="ISmpmPacket{SmpmPacketsUlId}.GetPacketSize" />
    public int GetPacketSize()
    {
        return 16;
    }
}
