using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters;

/// <summary>
/// Reply to a read of the profile parameters. It carries no fields of its own, so deserialising
/// checks only the header.
/// </summary>
public class SmpmUl16bProfileParamsR : SmpmUl16bReadingParametersBase, ISmpmPacket<SmpmPacketsUlId>
{
    public SmpmUl16bProfileParamsR()
    {
    }

    public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bReadingParametersId;
    public static ReadSettingNumbers ReadParamNum { get; } = ReadSettingNumbers.ProfileParams;

    /// <see cref="ISmpmPacket{SmpmPacketsUlId}.GetSmpmPacketId" />
    public SmpmPacketsUlId GetSmpmPacketId()
    {
        return CmdNum;
    }

    private static bool SmpmValidate()
    {
        return true;
    }

    /// <see cref="ISmpmPacket{SmpmPacketsUlId}.Serialise" />
    public bool Serialise(ref byte[] buf)
    {
        return true;
    }

    /// <see cref="ISmpmPacket{SmpmPacketsUlId}.Deserialise" />
    public static ISmpmPacket<SmpmPacketsUlId> Deserialise(in byte[] buf, int size)
    {
        int pos = CommonDeserialise(in buf, size, CmdNum, ReadParamNum);
        if (pos == 0) return null;

        return new SmpmUl16bProfileParamsR();
    }

    /// <see cref="ISmpmPacket{SmpmPacketsUlId}.GetPacketSize" />
    public int GetPacketSize()
    {
        return 16;
    }
}
