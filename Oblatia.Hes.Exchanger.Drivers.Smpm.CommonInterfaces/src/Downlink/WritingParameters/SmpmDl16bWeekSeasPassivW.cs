/*
 * Concrete date-and-time writer tagged WeekSeasPassiv that reuses SmpmDl16bWeekSeasBaseW for
 * layout and checks. Its Deserialise returns the decoded object or null, which satisfies the
 * static abstract member of ISmpmPacket.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.DlParameters.Common;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters.Common.Parameters;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters;

public class SmpmDl16bWeekSeasPassivW : SmpmDl16bWeekSeasBaseW, ISmpmPacket<SmpmPacketsDlId>
{
    public override WriteSettingNumbers WriteParamNum { get; } = WriteSettingNumbers.WeekSeasPassiv;

    public SmpmDl16bWeekSeasPassivW(ushort year, byte mon, byte day, byte hh, byte mm, byte ss)
        : base(year, mon, day, hh, mm, ss)
    {
    }

    /// <summary>
    /// Required by the new() constraint of CommonDeserialise&lt;T&gt;.
    /// </summary>
    public SmpmDl16bWeekSeasPassivW()
    {
    }

    public static ISmpmPacket<SmpmPacketsDlId>? Deserialise(in byte[] buf, int size)
    {
        return CommonDeserialise<SmpmDl16bWeekSeasPassivW>(in buf, size, out var Obj) ? Obj : null;
    }
}
