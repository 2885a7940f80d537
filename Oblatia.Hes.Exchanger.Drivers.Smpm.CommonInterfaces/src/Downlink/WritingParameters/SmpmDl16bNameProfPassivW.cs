using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.DlParameters.Common;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters.Common.Parameters;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters;

/// <summary>
///     Класс для работы с пакетом параметра пассивного имени профиля of type 16bWP
/// </summary>
public class SmpmDl16bNameProfPassivW : SmpmDl16bNameProfBaseW, ISmpmPacket<SmpmPacketsDlId>
{
    /// <summary>
    /// The name string is handed to the base class unchanged; this type only fixes which parameter
    /// number the packet carries.
    /// </summary>
    public SmpmDl16bNameProfPassivW(string str) : base(str)
    {
    }

    /// <summary>
    /// The parameterless constructor lets the generic CommonDeserialise create an instance before
    /// it fills in the name.
    /// </summary>
    public SmpmDl16bNameProfPassivW()
    {
    }

    /// <summary>
    /// This parameter number is the only thing that tells a passive-name packet from an active-name
    /// packet with the same layout.
    /// </summary>
    public override WriteSettingNumbers WriteParamNum { get; } = WriteSettingNumbers.NameProfPassiv;

    /// <summary>
    ///     Метод десериализации пакета
    /// </summary>
    /// <param name="buf">буфер, где лежит пакет</param>
    /// <param name="size">размер пакета</param>
    /// <returns>null или SmpmDl16bNameProfPassivW</returns>
    public static new ISmpmPacket<SmpmPacketsDlId>? Deserialise(in byte[] buf, int size)
    {
        // Parsing and checks happen in the base class; false from it means the buffer held no
        // valid passive-name packet.
        var ok = CommonDeserialise<SmpmDl16bNameProfPassivW>(buf, size, out var packet);
        if (!ok)
            return null;
        return packet;
    }
}
