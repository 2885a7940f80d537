/*
 * Parses an uplink reading-parameters packet for the parameter number NameProfPassiv.
 * SmpmUl16bNameProfBaseR supplies the layout and the string handling. This class only supplies the
 * parameter number and the concrete type for deserialisation.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common.Parameters;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters;

public class SmpmUl16bNameProfPassivR : SmpmUl16bNameProfBaseR, ISmpmPacket<SmpmPacketsUlId>
{
    /// <inheritdoc />
    public override ReadSettingNumbers ReadParamNum { get; } = ReadSettingNumbers.NameProfPassiv;


    public SmpmUl16bNameProfPassivR(string str) : base(str)
    {
    }


    public SmpmUl16bNameProfPassivR()
    {
    }

    /// <summary>
    /// This hides the base static Deserialise so that the generic helper creates this type, and it
    /// returns null when the helper reports failure.
    /// </summary>
    public static new ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, int size)
    {
        var ret = CommonDeserialise<SmpmUl16bNameProfPassivR>(in buf, size, out var retVal);

        if (!ret)
        {
            return null;
        }

        return retVal!;
    }
}
