/*
 * Active-set variant of the day tariff profile packet. It adds no payload handling of its own; it
 * fixes WriteParamNum to DayProfActive and exposes a Deserialise that returns this type.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.DlParameters.Common;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters.Common.Parameters;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters;

/// <summary>
/// Установка массива тарифного расписания внутри суток для активного набора данных.
/// </summary>
public class SmpmDl16bDayProfActiveW :
    SmpmDl16bDayProfBaseW,
    ISmpmPacket<SmpmPacketsDlId>
{
    public SmpmDl16bDayProfActiveW(SmpmMeterDayW[] smpmMeterDays, byte dayId1, byte dayId2)
        : base(smpmMeterDays, dayId1, dayId2)
    {
    }

    public SmpmDl16bDayProfActiveW()
    {
    }

    public override WriteSettingNumbers WriteParamNum { get; } = WriteSettingNumbers.DayProfActive;

    /// <summary>
    /// Uses the base generic CommonDeserialise, which reports success as a bool. A false result
    /// becomes null, matching what the dispatcher returns for other failed packets.
    /// </summary>
    public static ISmpmPacket<SmpmPacketsDlId>? Deserialise(in byte[] buf, int size)
    {
        var rez = CommonDeserialise<SmpmDl16bDayProfActiveW>(in buf, size, out var smpmDl16BDayProfPassivW);
        if (!rez) return null;
        return smpmDl16BDayProfPassivW;
    }

    static ISmpmPacket<SmpmPacketsDlId>? ISmpmPacket<SmpmPacketsDlId>.Deserialise(in byte[] buf, int size) =>
        Deserialise(in buf, size);
}
