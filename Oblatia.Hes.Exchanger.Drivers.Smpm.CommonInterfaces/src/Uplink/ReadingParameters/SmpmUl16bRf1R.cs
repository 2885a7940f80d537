using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters;

/// <summary>
/// Reply to a read of the first radio settings block. Fields are packed in this order: Mac,
/// NetMode, MeshCh, CrystalFreq, Subnet, RegTime.
/// </summary>
public class SmpmUl16bRf1R : SmpmUl16bReadingParametersBase, ISmpmPacket<SmpmPacketsUlId>
{
    public SmpmUl16bRf1R(uint mac, SmpmNetMode netMode, byte meshCh, uint crystalFreq, byte subnet, byte regTime)
    {
        Mac = mac;
        NetMode = netMode;
        MeshCh = meshCh;
        CrystalFreq = crystalFreq;
        Subnet = subnet;
        RegTime = regTime;
    }

    public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bReadingParametersId;
    public static ReadSettingNumbers ReadParamNum { get; } = ReadSettingNumbers.Rf1;
    public uint Mac { get; set; }
    public SmpmNetMode NetMode { get; set; } // Режим сети
    public byte MeshCh { get; set; } // Номер радиоканала Mesh-сети
    public uint CrystalFreq { get; set; } // Частота кварцевого резонатора по показаниям счетчика

    public byte Subnet { get; set; }
    // Номер подсети (используется при нахождении в LPWAN; для получения доступа к счетчику в Mesh-сети достаточно Mesh-адреса)

    public byte RegTime { get; set; }
    // Время между регистрациями в LPWAN: 2 <= RegTime <=24 – фиксированный период;
    // RegTime = 0 – перерыв регистраций на один час после регистрации;
    // RegTime = 1 – перерыв регистраций на сутки после регистрации.

    /// <see cref="ISmpmPacket{SmpmPacketsUlId}.GetSmpmPacketId" />
    public SmpmPacketsUlId GetSmpmPacketId()
    {
        return CmdNum;
    }

    /// <summary>
    /// Only named SmpmNetMode members are accepted. An 8-bit field could carry codes that the enum
    /// does not define.
    /// </summary>
    private static bool SmpmValidateNetMode(SmpmNetMode netMode)
    {
        return Enum.IsDefined(typeof(SmpmNetMode), netMode);
    }

    /// <see cref="ISmpmPacket{SmpmPacketsUlId}.Serialise" />
    public bool Serialise(ref byte[] buf)
    {
        uint pos = 0;
        bool res = false;

        if (!SmpmValidateNetMode(NetMode))
        {
            return res;
        }

        // Serialization
        pos += CommonSerialize(ref buf, CmdNum, ReadParamNum);
        if (pos == 0) return res;

        // The field order and widths here must mirror Deserialise exactly, or every later field
        // shifts.
        pos += SmpmPackField(Mac, 32, ref buf, pos);
        // NetMode is written as its numeric code in 8 bits, so enum values above 255 would be cut
        // short.
        pos += SmpmPackField((ulong)NetMode, 8, ref buf, pos);
        pos += SmpmPackField(MeshCh, 8, ref buf, pos);
        pos += SmpmPackField(CrystalFreq, 32, ref buf, pos);
        pos += SmpmPackField(Subnet, 8, ref buf, pos);
        pos += SmpmPackField(RegTime, 8, ref buf, pos);

        // 20 header bits + 32 + 8 + 8 + 32 + 8 + 8 = 116.
        res = pos == 116;
        return res;
    }

    /// <see cref="ISmpmPacket{SmpmPacketsUlId}.Deserialise" />
    public static ISmpmPacket<SmpmPacketsUlId> Deserialise(in byte[] buf, int size)
    {
        int pos = CommonDeserialise(in buf, size, CmdNum, ReadParamNum);
        if (pos == 0) return null;

        // Every field is read before NetMode is checked, so the position still advances past the
        // whole block.
        var mac = (uint)SmpmGetValFromField(in buf, ref pos, 32); // Mac-адрес счетчика
        var netMode = (SmpmNetMode)(int)SmpmGetValFromField(in buf, ref pos, 8); // Режим сети
        var meshCh = (byte)SmpmGetValFromField(in buf, ref pos, 8); // Номер радиоканала Mesh-сети
        var crystalFreq = (uint)SmpmGetValFromField(in buf, ref pos, 32); // Частота кварцевого резонатора по показаниям счетчика
        var subnet = (byte)SmpmGetValFromField(in buf, ref pos, 8); // Номер подсети (используется при нахождении в LPWAN; для получения доступа к счетчику в Mesh-сети достаточно Mesh-адреса)
        var regTime = (byte)SmpmGetValFromField(in buf, ref pos, 8); // Время между регистрациями в LPWAN (пункт таблицы 55)

        // Only the network mode is validated. Mac, channel, frequency, subnet and RegTime are
        // taken as received.
        if (!SmpmValidateNetMode(netMode))
        {
            return null;
        }

        return new SmpmUl16bRf1R(
            mac, netMode, meshCh, crystalFreq, subnet, regTime);
    }

    /// <see cref="ISmpmPacket{SmpmPacketsUlId}.GetPacketSize" />
    public int GetPacketSize()
    {
        return 16;
    }
}
