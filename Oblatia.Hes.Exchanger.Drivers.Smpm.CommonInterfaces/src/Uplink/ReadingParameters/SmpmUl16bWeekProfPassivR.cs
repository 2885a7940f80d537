/*
 * Uplink reading-parameters packet for the WeekProfPassiv weekly tariff profile, shaped like the
 * active one except for its parameter code. The profile given to the constructor, and the rest of
 * the ISmpmPacket members, belong to SmpmUl16bWeekProfBaseR.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common.Parameters;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters;


/// <summary>
/// SMP slave 0x0006 Профиль расписания тарификации А сетевой (0x0100 Профиль расписания тарификации энергии реактивной)
/// </summary>
public class SmpmUl16bWeekProfPassivR : SmpmUl16bWeekProfBaseR, ISmpmPacket<SmpmPacketsUlId>
{
	public override ReadSettingNumbers ReadParamNum { get; } = ReadSettingNumbers.WeekProfPassiv;
	public SmpmUl16bWeekProfPassivR(SmpmWeekProfR smpmWeekProf) : base(smpmWeekProf) { }
	public SmpmUl16bWeekProfPassivR() { }
	public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, int size)
	{
		// The shared reader does the work for this concrete type. A false result returns null and
		// discards whatever ret holds.
		var ok = CommonDeserialise<SmpmUl16bWeekProfPassivR>(in buf, size, out var ret);
		if (!ok)
		{
			return null;
		}
		return ret;
	}
}
