/*
 * Parses an uplink reading-parameters packet for the parameter number NameProfActive. The layout
 * and the string handling come from SmpmUl16bNameProfBaseR. Its generic CommonDeserialise builds
 * the instance, and a false result becomes null.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common.Parameters;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters;

public class SmpmUl16bNameProfActiveR : SmpmUl16bNameProfBaseR, ISmpmPacket<SmpmPacketsUlId>
{
    /// <inheritdoc />
    public override ReadSettingNumbers ReadParamNum { get; } = ReadSettingNumbers.NameProfActive;


    public SmpmUl16bNameProfActiveR(string str) : base(str)
    {
    }


    public SmpmUl16bNameProfActiveR()
    {
    }

    /// <summary>
    /// This replaces the inherited static Deserialise so that the generic helper creates this type.
    /// </summary>
    public static new ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, int size)
    {
        var ret = CommonDeserialise<SmpmUl16bNameProfActiveR>(in buf, size, out var retVal);

        if (!ret)
        {
            return null;
        }

        return retVal!;
    }
}
