/*
 * Passive-set variant of the day tariff profile packet. It differs from the active variant only in
 * overriding WriteParamNum with DayProfPassiv, so the header it writes and expects carries that
 * parameter number.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.DlParameters.Common;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters.Common.Parameters;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters;

/// <summary>
/// Не используется на D5
/// Установка массива тарифного расписания внутри суток для пассивного набора данных.
/// </summary>
public class SmpmDl16bDayProfPassivW :
    SmpmDl16bDayProfBaseW,
    ISmpmPacket<SmpmPacketsDlId>
{
    public SmpmDl16bDayProfPassivW(SmpmMeterDayW[] smpmMeterDays, byte dayId1, byte dayId2)
        : base(smpmMeterDays, dayId1, dayId2)
    {
    }

    public SmpmDl16bDayProfPassivW()
    {
    }

    public override WriteSettingNumbers WriteParamNum { get; } = WriteSettingNumbers.DayProfPassiv;

    /// <summary>
    /// Uses the base generic CommonDeserialise and turns its false result into null. On success,
    /// the out instance it filled is returned as an ISmpmPacket.
    /// </summary>
    public static ISmpmPacket<SmpmPacketsDlId>? Deserialise(in byte[] buf, int size)
    {
        var rez = CommonDeserialise<SmpmDl16bDayProfPassivW>(in buf, size, out var smpmDl16BDayProfPassivW);
        if (!rez) return null;
        return smpmDl16BDayProfPassivW;
    }

    static ISmpmPacket<SmpmPacketsDlId>? ISmpmPacket<SmpmPacketsDlId>.Deserialise(in byte[] buf, int size) =>
        Deserialise(in buf, size);
}
