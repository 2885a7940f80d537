/*
 * Uplink reading-parameters packet for the WeekSeasPassiv seasonal tariff profile, matching the
 * active variant except for its parameter code. The date and time parts go to
 * SmpmUl16bWeekSeasBaseR, which supplies the remaining ISmpmPacket members.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common.Parameters;
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters;

/// <summary>
/// SMP slave 0x0006 Сезонный профиль расписания тарификации сетевой и внутренний (0x0100 Профиль расписания тарификации энергии реактивной)
/// </summary>
public class SmpmUl16bWeekSeasPassivR : SmpmUl16bWeekSeasBaseR, ISmpmPacket<SmpmPacketsUlId>
{
	public override ReadSettingNumbers ReadParamNum { get; } = ReadSettingNumbers.WeekSeasPassiv;
	public SmpmUl16bWeekSeasPassivR(ushort year, byte mon, byte day, byte hh, byte mm, byte ss) : base(year, mon,
		day, hh, mm, ss)
	{

	}
	public SmpmUl16bWeekSeasPassivR() : base() { }

	public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, int size)
	{
		// A false result from the generic reader turns into null; a true one returns ret
		// unchanged.
		var ok = CommonDeserialise<SmpmUl16bWeekSeasPassivR>(in buf, size, out var ret);
		if (!ok)
		{
			return null;
		}
		return ret;
	}
}
