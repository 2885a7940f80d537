/*
 * Binds the shared current-energy layout to the SmpmUl16bCurrentEnergyAPlusId uplink id. All
 * packing, unpacking and validation happen in SmpmUl16bCurrentEnergyBase, and the size comes from
 * SmpmCommonBase.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.CurrentEnergy;

using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.CurrentEnergy.Common;

public class SmpmUl16bCurrentEnergyAPlus : SmpmUl16bCurrentEnergyBase, ISmpmPacket<SmpmPacketsUlId>
{
    public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bCurrentEnergyAPlusId;

    public SmpmUl16bCurrentEnergyAPlus() : base() { }
    public SmpmUl16bCurrentEnergyAPlus(bool errState, bool[] tarField, double eneSumm, double eneField1, double eneField2, double eneField3) : base(errState, tarField, eneSumm, eneField1, eneField2, eneField3)
    {
    }

    public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, int size)
    {
        bool errState = false;
        // CommonDeserialise fills flags 0 to 7 of this new array, and it is then handed to the
        // packet, so no two packets share one.
        var tarField = new bool[8];
        double eneSumm = 0;
        double eneField1 = 0;
        double eneField2 = 0;
        double eneField3 = 0;
        var ret = CommonDeserialise(in buf, size, CmdNum, ref errState, tarField, ref eneSumm, ref eneField1, ref eneField2, ref eneField3);
        // Null when the buffer is too short, the id differs or a value is out of range.
        if (!ret) return null;

        return new SmpmUl16bCurrentEnergyAPlus(errState, tarField, eneSumm, eneField1, eneField2, eneField3);
    }
    public SmpmPacketsUlId GetSmpmPacketId()
    {
        return CmdNum;
    }
    public bool Serialise(ref byte[] buf)
    {
        // Puts the A-plus id in the header; the result is false on failed checks or a length other
        // than 128 bits.
        return CommonSerialise(ref buf, CmdNum);
    }
    public int GetPacketSize()
    {
        // The same UlSize that CommonDeserialise requires.
        return SmpmCommonBase.UlSize;
    }
}
