using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.DlParameters.Common;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters.Common.Parameters;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters;

/// <summary>
///     Класс для работы с пакетом записи активного недельного профиля 16bWP
/// </summary>
public class SmpmDl16bWeekProfActiveW : SmpmDl16bWeekProfBaseW, ISmpmPacket<SmpmPacketsDlId>
{
    /// <summary>
    /// The week profile is passed to the base class as given; this type only fixes the parameter
    /// number.
    /// </summary>
    public SmpmDl16bWeekProfActiveW(SmpmWeekProfW smpmWeekProf) : base(smpmWeekProf)
    {
    }

    /// <summary>
    /// The parameterless constructor lets the generic CommonDeserialise create an instance before
    /// it fills in the profile.
    /// </summary>
    public SmpmDl16bWeekProfActiveW()
    {
    }

    /// <summary>
    /// This parameter number marks the packet as writing the active week profile, not a passive
    /// one.
    /// </summary>
    public override WriteSettingNumbers WriteParamNum { get; } = WriteSettingNumbers.WeekProfActive;

    /// <summary>
    ///     Метод десериализации пакета
    /// </summary>
    /// <param name="buf">буфер, где лежит пакет</param>
    /// <param name="size">размер пакета</param>
    /// <returns>null или SmpmDl16bWeekProfActiveW</returns>
    public new static ISmpmPacket<SmpmPacketsDlId>? Deserialise(in byte[] buf, int size)
    {
        // Parsing and checks happen in the base class; false from it means the buffer held no
        // valid active week-profile packet.
        var ok = CommonDeserialise<SmpmDl16bWeekProfActiveW>(buf, size, out var packet);
        if (!ok)
            return null;
        return packet;
    }
}
