/*
 * Reads and writes the special-days table parameter of an uplink reading-parameters packet: a
 * 6-bit record count, then three fixed records of index, year, month, day and day id. Serialise
 * and Deserialise use the same field order and widths. Both apply range checks that keep every
 * value inside its bit width.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common;
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters;

public class SpecialDaysTable
{
	public byte Index { get; set; }
	public ushort Year { get; set; }
	public byte Month { get; set; }
	public byte Day { get; set; }
	public byte DayId { get; set; }
}
/// <summary>
/// SMP slave 0x0006 Чтение таблицы специальных дней
/// 0x0201 Таблица спец. дней
/// </summary>
public class SmpmUl16bSpecialDaysTableR : SmpmUl16bReadingParametersBase, ISmpmPacket<SmpmPacketsUlId>
{
	/// <summary>
	/// Deserialise always reads all three records, whatever Num says, and Serialise packs every
	/// element of Tables.
	/// </summary>
	public const int SpecialDayTableCount = 3;
	public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bReadingParametersId; // 0 1 4 binary (CmdNum) Команда
	public static ReadSettingNumbers ReadParamNum { get; } = ReadSettingNumbers.SpecialDaysTable; // 1 5 4 binary(ReadParamNum) Код параметра

	public byte Num { get; set; } // 2 2 unsig (Num) Количество записей в таблице

	public SpecialDaysTable[] Tables { get; set; } = new SpecialDaysTable[SpecialDayTableCount];
	public SmpmUl16bSpecialDaysTableR()
	{
		// Replaces the array of nulls made by the field initializer with three empty records, so
		// Deserialise can fill each one in place.
		Tables = new SpecialDaysTable[]
		{
			new SpecialDaysTable(),
			new SpecialDaysTable(),
			new SpecialDaysTable(),
		};
	}
	public SmpmUl16bSpecialDaysTableR(SpecialDaysTable[] tables, byte num)
	{
		// Keeps the caller's array reference as it is, so the length of that array decides how
		// many records Serialise packs.
		Tables = tables;
		Num = num;
	}

	public SmpmPacketsUlId GetSmpmPacketId()
	{
		return CmdNum;
	}

	private static bool SmpmValidateYear(ushort year)
	{
		return year >= 0 && year <= 4095;
	}

	private static bool SmpmValidateMon(byte mon)
	{
		return mon >= 0 && mon <= 15;
	}


	private static bool SmpmValidateDay(byte day)
	{
		return day >= 0 && day <= 63;
	}

	private static bool SmpmValidateNum(byte num)
	{
		return num >= 0 && num <= 63;
	}

	public bool Serialise(ref byte[] buf)
	{
		bool ok = false;
		uint nowInd = 0;
		ok = SmpmValidateNum(Num);
		if (!ok)
		{
			return ok;
		}

		// All checks run before anything is written, so a failing value returns false with the
		// buffer untouched. Index uses the 0..63 day range, which matches its 6-bit field.
		foreach (var tbl in Tables)
		{
			ok = SmpmValidateDay(tbl.Index) && SmpmValidateYear(tbl.Year) && SmpmValidateMon(tbl.Month) &&
				 SmpmValidateDay(tbl.Day) && SmpmValidateDay(tbl.DayId);
			if (!ok)
			{
				return ok;
			}
		}

		nowInd += CommonSerialize(ref buf, CmdNum, ReadParamNum);
		if (nowInd == 0) return ok;
		nowInd += SmpmPackField(Num, 6, ref buf, nowInd);
		for (int i = 0; i < Tables.Length; i++)
		{
			nowInd += SmpmPackField(Tables[i].Index, 6, ref buf, nowInd);
			nowInd += SmpmPackField(Tables[i].Year, 12, ref buf, nowInd);
			nowInd += SmpmPackField(Tables[i].Month, 4, ref buf, nowInd);
			nowInd += SmpmPackField(Tables[i].Day, 6, ref buf, nowInd);
			nowInd += SmpmPackField(Tables[i].DayId, 6, ref buf, nowInd);
		}
		// Three records of 6+12+4+6+6 = 34 bits plus the 6-bit count make 108 bits. The check
		// therefore holds when the header adds 20 bits, filling the 128 bits of the 16-byte packet
		// that GetPacketSize reports.
		ok = nowInd == 128;
		return ok;
	}
	public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, int size)
	{
		var position = CommonDeserialise(in buf, size, CmdNum, ReadParamNum);
		if (position == 0) return null;
		var ret = new SmpmUl16bSpecialDaysTableR();
		ret.Num = (byte)SmpmGetValFromField(in buf, ref position, 6);
		var ok = SmpmValidateNum(ret.Num);
		if (!ok )
		{
			return null;
		}

		// Fields are read in the same order Serialise writes them. The first record out of range
		// returns null, and any records already read are discarded.
		foreach (var tbl in ret.Tables)
		{
			tbl.Index = (byte)SmpmGetValFromField(in buf, ref position, 6);
			tbl.Year = (ushort)SmpmGetValFromField(in buf, ref position, 12);
			tbl.Month = (byte)SmpmGetValFromField(in buf, ref position, 4);
			tbl.Day = (byte)SmpmGetValFromField(in buf, ref position, 6);
			tbl.DayId = (byte)SmpmGetValFromField(in buf, ref position, 6);
			ok = SmpmValidateDay(tbl.Index) && SmpmValidateYear(tbl.Year) && SmpmValidateMon(tbl.Month) &&
				 SmpmValidateDay(tbl.Day) && SmpmValidateDay(tbl.DayId);
			if (!ok)
			{
				return null;
			}
		}
		return ret;
	}

	public int GetPacketSize()
	{
		return 16;
	}
}
