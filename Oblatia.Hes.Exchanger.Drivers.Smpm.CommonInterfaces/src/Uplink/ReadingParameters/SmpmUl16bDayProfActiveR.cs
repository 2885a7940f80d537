/*
 * Active day-profile variant of the uplink day-profile reading packet. It only supplies the
 * DayProfActive parameter number, while construction, layout and serialisation come from
 * SmpmUl16bDayProfBaseR.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common.Parameters;
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters;

public class SmpmUl16bDayProfActiveR : SmpmUl16bDayProfBaseR, ISmpmPacket<SmpmPacketsUlId>
{
    public override ReadSettingNumbers ReadParamNum { get; } = ReadSettingNumbers.DayProfActive;

    public SmpmUl16bDayProfActiveR(SmpmMeterDayR[] smpmMeterDays, byte dayId1, byte dayId2) : base(smpmMeterDays, dayId1, dayId2)
    {
    }

    public SmpmUl16bDayProfActiveR()
    {
        
    }
    
    /// <summary>
    /// Hides the base Deserialise so the generic CommonDeserialise builds an instance of this type;
    /// a false result yields null.
    /// </summary>
    public new static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte [] buf, int size)
    {
        var res = CommonDeserialise<SmpmUl16bDayProfActiveR>(buf, size, out var packet);

        return !res ? null : packet;
    }
}
