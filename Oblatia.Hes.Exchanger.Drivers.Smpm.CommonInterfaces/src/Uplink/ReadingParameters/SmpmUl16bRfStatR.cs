using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters;

/// <summary>
/// SMP slave 0x0005 Настройки РЧ-модуля
/// 0x0100_Установка_PAN-ID: 0x0003 Установка идентификатора сети (PAN ID)
/// 0x0101_Установка_максимального_количества_каналов: 0x0004 Установка количества каналов
/// 0x0102_Установка_интервала_работы_на_канале: 0x0005 Установка длительности активации передатчика на канале
/// 0x0103_Установка_максимально_допустимого_количества_каналов_в_узле: 0x0006 Установка максимального количества каналов в устройстве
/// 0x0104_Выбор_типа_назначения_IP-адреса: 0x0007 Установка типа назначения IP-адреса устройству
/// 0x0105_Задание_IP-адреса_узла: 0x0008 Установка IP-адреса устройства в сети
/// 0x0106_Статус_РЧ-модуля: 0x0009 Запрос состояния РЧ модуля
/// </summary>
public class SmpmUl16bRfStatR : SmpmUl16bReadingParametersBase, ISmpmPacket<SmpmPacketsUlId>
{
	public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bReadingParametersId; // 0 1 4 binary (CmdNum) Команда
	public static ReadSettingNumbers ReadParamNum { get; } = ReadSettingNumbers.RfStat; // 5 1 4 binary (ReadParamNum) Код параметра

	/// <summary>
	/// RSSI is signed on the wire. The casts in Serialise and Deserialise carry the sign, e.g. a
	/// raw byte of 186 reads back as -70.
	/// </summary>
	public sbyte RssiLast { get; set; }      // 8 signed (RssiLast) RSSI (уровень сигнала) последнего принятого пакета (дБм)
	public sbyte RssiMiddle { get; set; }    // 8 signed (RssiMiddle) RSSI (уровень сигнала) усредненный (дБм)
														   // 8 (reserv)
														   // 8 (reserv)
	public uint RxCnt { get; set; }          // 24 unsigned (RxCnt) Счетчик принятых бит. Обнуляется при инициализации/перезагрузке модуля
	public uint TxCnt { get; set; }          // 24 unsigned (TxCnt)	Счетчик переданных бит (обнуляется при инициализации/перезагрузке модуля)
	public ushort CntFromSched { get; set; } // 10 unsigned (CntFromSched) Счетчик пропущенных сеансов по сетевому расписанию
	public ushort CurrSchedCnt { get; set; } // 10 unsigned (CurrSchedCnt) Счетчик следующего ожидаемого сеанса по сетевому расписанию

	public SmpmUl16bRfStatR(sbyte rssiLast, sbyte rssiMiddle,
		uint rxCnt, uint txCnt, ushort cntFromSched,
		ushort currSchedCnt)
	{
		RssiLast = rssiLast;
		RssiMiddle = rssiMiddle;
		RxCnt = rxCnt;
		TxCnt = txCnt;
		CntFromSched = cntFromSched;
		CurrSchedCnt = currSchedCnt;
	}
	public SmpmPacketsUlId GetSmpmPacketId()
	{
		return CmdNum;
	}

	/// <summary>
	/// The 10-bit schedule fields hold 0..1023.
	/// </summary>
	private static bool SmpmValidateShedCnt(ushort cntFromSched)
	{
		return cntFromSched >= 0 && cntFromSched <= 1023;
	}
	/// <summary>
	/// The 24-bit counters hold 0..16777215. A larger value would not fit its field, so Serialise
	/// refuses it.
	/// </summary>
	private static bool SmpmValidateRxTxCnt(uint rxCnt)
	{
		return rxCnt >= 0 && rxCnt <= 16777215;
	}

	public bool Serialise(ref byte[] buf)
	{
		bool ok = false;
		uint nowInd = 0;
		// Ranges are checked before the header is written, so an out-of-range value returns false
		// without touching buf.
		if (!SmpmValidateRxTxCnt(RxCnt) || !SmpmValidateRxTxCnt(TxCnt) || !SmpmValidateShedCnt(CntFromSched) ||
				 !SmpmValidateShedCnt(CurrSchedCnt))
		{
			return ok;
		}
		nowInd += CommonSerialize(ref buf, CmdNum, ReadParamNum);
		if (nowInd == 0) return ok;
		nowInd += SmpmPackField((ulong)RssiLast, 8, ref buf, nowInd);
		nowInd += SmpmPackField((ulong)RssiMiddle, 8, ref buf, nowInd);
		// Two reserved bytes, always sent as zero.
		nowInd += SmpmPackField(0, 8, ref buf, nowInd);
		nowInd += SmpmPackField(0, 8, ref buf, nowInd);
		nowInd += SmpmPackField(RxCnt, 24, ref buf, nowInd);
		nowInd += SmpmPackField(TxCnt, 24, ref buf, nowInd);
		nowInd += SmpmPackField(CntFromSched, 10, ref buf, nowInd);
		nowInd += SmpmPackField(CurrSchedCnt, 10, ref buf, nowInd);
		// 20 header bits plus 8+8+8+8+24+24+10+10 = 100 field bits gives 120.
		ok = nowInd == 120;
		return ok;
	}
	public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, int size)
	{
		var position = CommonDeserialise(in buf, size, CmdNum, ReadParamNum);
		if (position == 0) return null;
		var rssiLast = (sbyte)SmpmGetValFromField(in buf, ref position, 8);
		var rssiMiddle = (sbyte)SmpmGetValFromField(in buf, ref position, 8);
		// Skips the two reserved bytes (16 bits) without checking their content.
		position += 16;
		var rxCnt = (uint)SmpmGetValFromField(in buf, ref position, 24);
		var txCnt = (uint)SmpmGetValFromField(in buf, ref position, 24);
		var cntFromSched = (ushort)SmpmGetValFromField(in buf, ref position, 10);
		var currSchedCnt = (ushort)SmpmGetValFromField(in buf, ref position, 10);
		// Even a header that matches is rejected with null if a decoded value is out of range.
		if (!SmpmValidateRxTxCnt(rxCnt) || !SmpmValidateRxTxCnt(txCnt) ||
				 !SmpmValidateShedCnt(cntFromSched) || !SmpmValidateShedCnt(currSchedCnt))
		{
			return null;
		}
		return new SmpmUl16bRfStatR(rssiLast, rssiMiddle, rxCnt, txCnt, cntFromSched, currSchedCnt);
	}

	public int GetPacketSize()
	{
		return 16;
	}
}
