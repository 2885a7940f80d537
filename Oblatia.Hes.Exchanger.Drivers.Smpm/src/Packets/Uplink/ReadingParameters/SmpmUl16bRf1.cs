/*
 * Reads and writes the reading-parameters uplink packet for the first radio settings: MAC, network
 * mode, mesh channel, crystal frequency, subnet and registration time. Serialise rejects an
 * undefined network mode before writing the shared header. It then packs the fields in that order
 * and accepts only a 116-bit total. Deserialise checks the header with CommonDeserialise, decodes
 * the same bit positions, and returns null if the header fails or the decoded mode is not a
 * defined SmpmNetMode.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.ReadingParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.ReadingParameters;

public class SmpmUl16bRf1 : SmpmUl16bReadingParametersBase, ISmpmPacket<SmpmPacketsUlId>
{
    public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bReadingParametersId;
    public static SettingNumbers ParamNum { get; } = SettingNumbers.Rf1;

    public SmpmUl16bRf1(uint mac, SmpmNetMode netMode, byte meshCh, uint crystalFreq, byte subnet, byte regTime)
    {
        Mac = mac;
        NetMode = netMode;
        MeshCh = meshCh;
        CrystalFreq = crystalFreq;
        Subnet = subnet;
        RegTime = regTime;
    }

    public uint Mac { get; set; }
    public SmpmNetMode NetMode { get; set; }
    public byte MeshCh { get; set; }
    public uint CrystalFreq { get; set; }
    public byte Subnet { get; set; }
    public byte RegTime { get; set; }

    public SmpmPacketsUlId GetSmpmPacketId() => CmdNum;

    /// <summary>
    /// Enum.IsDefined rejects any numeric value cast to SmpmNetMode that has no named member, so a
    /// raw byte from the wire cannot pass as a mode.
    /// </summary>
    private static bool SmpmValidateNetMode(SmpmNetMode netMode) => Enum.IsDefined(typeof(SmpmNetMode), netMode);

    public bool Serialise(ref byte[] buf)
    {
        uint offsetBits = 0;
        if (!SmpmValidateNetMode(NetMode)) return false;

        offsetBits = CommonSerialize(ref buf, CmdNum, ParamNum);
        if (offsetBits == 0) return false;

        offsetBits += SmpmCommonBase.SmpmPackField(Mac, 32, ref buf, offsetBits);
        offsetBits += SmpmCommonBase.SmpmPackField((ulong)NetMode, 8, ref buf, offsetBits);
        offsetBits += SmpmCommonBase.SmpmPackField(MeshCh, 8, ref buf, offsetBits);
        offsetBits += SmpmCommonBase.SmpmPackField(CrystalFreq, 32, ref buf, offsetBits);
        offsetBits += SmpmCommonBase.SmpmPackField(Subnet, 8, ref buf, offsetBits);
        offsetBits += SmpmCommonBase.SmpmPackField(RegTime, 8, ref buf, offsetBits);

        // 116 bits is the 20-bit header plus 32 + 8 + 8 + 32 + 8 + 8 = 96 bits of fields.
        return offsetBits == 116;
    }

    public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, uint size)
    {
        var correctData = CommonDeserialise(in buf, size, CmdNum, ParamNum);
        if (!correctData) return null;

        // Every field sits four bits off the byte grid because the header ends at bit 20. The MAC
        // takes the top nibble of buf[2], all of buf[3] to buf[5], and the low nibble of buf[6],
        // shifted by 0, 4, 12, 20 and 28.
        var tempMac = (uint)((buf[6] & 0xF) << 28 | buf[5] << 20 | buf[4] << 12 | buf[3] << 4 | ((buf[2] & 0xF0) >> 4));
        // Example: buf[6] = 0x30 and buf[7] = 0x01 give (1 << 4) | 3 = 0x13 for the mode byte.
        var tempNetMode = (SmpmNetMode)(((buf[7] & 0xF) << 4) | ((buf[6] & 0xF0) >> 4));
        var tempMeshCh = (byte)(((buf[8] & 0xF) << 4) | ((buf[7] & 0xF0) >> 4));
        var tempCrystalFreq = (uint)((buf[12] & 0xF) << 28 | buf[11] << 20 | buf[10] << 12 | buf[9] << 4 | ((buf[8] & 0xF0) >> 4));
        var tempSubnet = (byte)(((buf[13] & 0xF) << 4) | ((buf[12] & 0xF0) >> 4));
        var tempRegTime = (byte)(((buf[14] & 0xF) << 4) | ((buf[13] & 0xF0) >> 4));

        // The check runs after decoding, so a packet whose other fields decode fine is still
        // dropped if its mode byte is not a defined member.
        if (!SmpmValidateNetMode(tempNetMode)) return null;
 
        return new SmpmUl16bRf1(tempMac, tempNetMode, tempMeshCh, tempCrystalFreq, tempSubnet, tempRegTime);
    }
}
