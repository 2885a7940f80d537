/*
 * Uplink reading-parameters packet for the active weekly tariff profile. It sets only the
 * WeekProfActive parameter code and the constructors, and inherits every other ISmpmPacket member
 * it needs from SmpmUl16bWeekProfBaseR.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common.Parameters;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters;

/// <summary>
/// SMP slave 0x0006 Профиль расписания тарификации А сетевой (0x0100 Профиль расписания тарификации энергии активной)
/// </summary>
public class SmpmUl16bWeekProfActiveR : SmpmUl16bWeekProfBaseR, ISmpmPacket<SmpmPacketsUlId>
{
	public override ReadSettingNumbers ReadParamNum { get; } = ReadSettingNumbers.WeekProfActive;
	public SmpmUl16bWeekProfActiveR(SmpmWeekProfR smpmWeekProf) : base(smpmWeekProf) { }
	public SmpmUl16bWeekProfActiveR() { }

	public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, int size)
	{
		// The shared generic reader decides whether the read succeeds and fills ret. A false
		// result returns null and drops ret.
		var ok = CommonDeserialise<SmpmUl16bWeekProfActiveR>(in buf, size, out var ret);
		if (!ok)
		{
			return null;
		}
		return ret;
	}
}
