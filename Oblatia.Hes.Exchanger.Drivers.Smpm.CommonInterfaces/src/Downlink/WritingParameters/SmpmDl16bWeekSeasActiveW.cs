/*
 * Active-set variant of the season transition packet. Its date-time payload handling comes from
 * SmpmDl16bWeekSeasBaseW, and this class only fixes WriteParamNum to WeekSeasActive and exposes a
 * Deserialise that returns this type.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.DlParameters.Common;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters.Common.Parameters;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters;

/// <summary>
/// Установка матрицы времени перехода сезонов для активного набора данных.
/// </summary>
public class SmpmDl16bWeekSeasActiveW :
    SmpmDl16bWeekSeasBaseW,
    ISmpmPacket<SmpmPacketsDlId>
{
    public override WriteSettingNumbers WriteParamNum { get; } = WriteSettingNumbers.WeekSeasActive;

    public SmpmDl16bWeekSeasActiveW(ushort year, byte mon, byte day, byte hh, byte mm, byte ss)
        : base(year, mon, day, hh, mm, ss)
    {
    }

    public SmpmDl16bWeekSeasActiveW()
    {
    }

    /// <summary>
    /// Relies on the base generic CommonDeserialise for the header and payload. A false result
    /// becomes null, so the dispatcher passes on null for a bad buffer.
    /// </summary>
    public static ISmpmPacket<SmpmPacketsDlId>? Deserialise(in byte[] buf, int size)
    {
        var rez = CommonDeserialise<SmpmDl16bWeekSeasActiveW>(in buf, size, out var smpmDl16BWeekSeasActiveW);
        if (!rez) return null;
        return smpmDl16BWeekSeasActiveW;
    }

    static ISmpmPacket<SmpmPacketsDlId>? ISmpmPacket<SmpmPacketsDlId>.Deserialise(in byte[] buf, int size) =>
        Deserialise(in buf, size);
}
