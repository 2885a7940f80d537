/*
 * Carries a meter's current transformation ratio in an uplink reading-parameters packet as one
 * 32-bit field after the common header. It has no range check, because the field is as wide as a
 * uint.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters;

public class SmpmUl16bTransKIR : SmpmUl16bReadingParametersBase, ISmpmPacket<SmpmPacketsUlId>
{
	public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bReadingParametersId; // 0 binary (CmdNum) Команда
	public static ReadSettingNumbers ReadParamNum { get; } = ReadSettingNumbers.TransKI; // 12 binary (ReadParamNum) Код параметра
	public uint TransKI { get; set; }       // 32 unsigned (TransKI)	Коэффициент трансформации тока счетчика

	public SmpmUl16bTransKIR(uint transKI)
	{
		TransKI = transKI;
	}
	public SmpmPacketsUlId GetSmpmPacketId()
	{
		return CmdNum;
	}
	public bool Serialise(ref byte[] buf)
	{
		bool ok = false;
		uint nowInd = 0;
		nowInd += CommonSerialize(ref buf, CmdNum, ReadParamNum);
		if (nowInd == 0) return ok;
		nowInd += SmpmPackField(TransKI, 32, ref buf, nowInd);
		// With a 32-bit payload, 52 means a 20-bit header, the same header size the special-days
		// packet's 128-bit total implies.
		ok = nowInd == 52;
		return ok;
	}
	public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, int size)
	{
		var position = CommonDeserialise(in buf, size, CmdNum, ReadParamNum);
		if (position == 0) return null;
		// Returns null only when CommonDeserialise reports position 0; otherwise the value is kept
		// as read.
		var transKI = (uint)SmpmGetValFromField(in buf, ref position, 32);
		return new SmpmUl16bTransKIR(transKI);
	}

	public int GetPacketSize()
	{
		return 16;
	}
}
