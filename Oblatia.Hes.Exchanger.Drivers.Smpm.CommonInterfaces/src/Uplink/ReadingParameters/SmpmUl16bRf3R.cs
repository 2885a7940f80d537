using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters
{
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
	public class SmpmUl16bRf3R : SmpmUl16bReadingParametersBase, ISmpmPacket<SmpmPacketsUlId>
	{
		/// <summary>
		/// Every reply here opens with a 20-bit common header of command and parameter code. The
		/// fields below follow it in declaration order, and the size check in Serialise depends on
		/// that order.
		/// </summary>
		public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bReadingParametersId; // 0 binary (CmdNum) Команда
		public static ReadSettingNumbers ReadParamNum { get; } = ReadSettingNumbers.Rf3; // 5 binary (ReadParamNum) Код параметра
		public ushort UlChCnt { get; set; } // 16 unsigned (UlChCnt) Количество каналов uplink
		public byte UlRegu { get; set; } // 8 unsigned (UlRegu) Регламент uplink
		public byte UlFrCode { get; set; } // 8 unsigned (UlFrCode) Код частоты uplink
		public ushort DlChCnt { get; set; } // 16 unsigned (DlChCnt) Количество каналов downlink
		public byte DlRegu { get; set; } // 8 unsigned (DlRegu) Регламент downlink
		public byte DlFrCode { get; set; } // 8 unsigned (DlFrCode) Код частоты downlink
		public uint CrystCal { get; set; } // 32 unsigned (CrystCal) Калибровка кварцевого резонатора

		public SmpmUl16bRf3R(ushort ulChCnt, byte ulRegu, byte ulFrCode, ushort dlChCnt, byte dlRegu,
			byte dlFrCode, uint crystCal)
		{
			UlChCnt = ulChCnt;
			UlRegu = ulRegu;
			UlFrCode = ulFrCode;
			DlChCnt = dlChCnt;
			DlRegu = dlRegu;
			DlFrCode = dlFrCode;
			CrystCal = crystCal;
		}

		public bool Serialise(ref byte[] buf)
		{
			bool ok = false;
			uint nowInd = 0;
			// CommonSerialize returns the bit count it wrote, and 0 means failure. The fields are
			// then packed right after the header.
			nowInd += CommonSerialize(ref buf, CmdNum, ReadParamNum);
			if (nowInd == 0) return ok;
			nowInd += SmpmPackField(UlChCnt, 16, ref buf, nowInd);
			nowInd += SmpmPackField(UlRegu, 8, ref buf, nowInd);
			nowInd += SmpmPackField(UlFrCode, 8, ref buf, nowInd);
			nowInd += SmpmPackField(DlChCnt, 16, ref buf, nowInd);
			nowInd += SmpmPackField(DlRegu, 8, ref buf, nowInd);
			nowInd += SmpmPackField(DlFrCode, 8, ref buf, nowInd);
			nowInd += SmpmPackField(CrystCal, 32, ref buf, nowInd);
			// 20 header bits plus 16+8+8+16+8+8+32 = 96 field bits gives 116. Any other total
			// means a field width changed.
			ok = nowInd == 116;
			return ok;
		}
		public SmpmPacketsUlId GetSmpmPacketId()
		{
			return CmdNum;
		}

		/// <summary>
		/// Fields must be read in exactly the order and widths Serialise packs them. A zero
		/// position from the header check means the buffer is not this reply.
		/// </summary>
		public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, int size)
		{
			var position = CommonDeserialise(in buf, size, CmdNum, ReadParamNum);
			if (position == 0) return null;
			var ulChCnt = (ushort)SmpmGetValFromField(in buf, ref position, 16);
			var ulRegu = (byte)SmpmGetValFromField(in buf, ref position, 8);
			var ulFrCode = (byte)SmpmGetValFromField(in buf, ref position, 8);
			var dlChCnt = (ushort)SmpmGetValFromField(in buf, ref position, 16);
			var dlRegu = (byte)SmpmGetValFromField(in buf, ref position, 8);
			var dlFrCode = (byte)SmpmGetValFromField(in buf, ref position, 8);
			var crystCal = (uint)SmpmGetValFromField(in buf, ref position, 32);
			return new SmpmUl16bRf3R(ulChCnt, ulRegu, ulFrCode, dlChCnt, dlRegu, dlFrCode, crystCal);
		}

		public int GetPacketSize()
		{
			// Size in bytes of the whole reply. The 116 packed bits fit in 128.
			return 16;
		}
	}

}
