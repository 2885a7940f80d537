/*
 * Concrete week-profile writer tagged WeekProfPassiv. It adds only the parameter number and a
 * Deserialise that returns the decoded packet, or null when base decoding or validation fails.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.DlParameters.Common;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters.Common.Parameters;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters;

public class SmpmDl16bWeekProfPassivW : SmpmDl16bWeekProfBaseW, ISmpmPacket<SmpmPacketsDlId>
{
    /// <summary>
    /// Goes into the common header on write and is the number CommonDeserialise expects to find on
    /// read.
    /// </summary>
    public override WriteSettingNumbers WriteParamNum { get; } = WriteSettingNumbers.WeekProfPassiv;

    public SmpmDl16bWeekProfPassivW(SmpmWeekProfW smpmWeekProf) : base(smpmWeekProf)
    {
    }

    public SmpmDl16bWeekProfPassivW()
    {
    }

    public static ISmpmPacket<SmpmPacketsDlId>? Deserialise(in byte[] buf, int size)
    {
        return CommonDeserialise<SmpmDl16bWeekProfPassivW>(in buf, size, out var Obj) ? Obj : null;
    }
}
