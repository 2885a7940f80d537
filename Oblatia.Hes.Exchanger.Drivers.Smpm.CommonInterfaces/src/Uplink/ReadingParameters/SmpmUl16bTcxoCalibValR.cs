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
public class SmpmUl16bTcxoCalibValR : SmpmUl16bReadingParametersBase, ISmpmPacket<SmpmPacketsUlId>
{
	public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bReadingParametersId; // 0 binary (CmdNum) Команда
	public static ReadSettingNumbers ReadParamNum { get; } = ReadSettingNumbers.TcxoCalibVal; // 30 binary (ReadParamNum) Код параметра


	public SmpmUl16bTcxoCalibValR()
	{
	}
	public SmpmPacketsUlId GetSmpmPacketId()
	{
		return CmdNum;
	}
	private static bool SmpmValidate()
	{
		return true;
	}
	public bool Serialise(ref byte[] buf)
	{
		return true;
	}
	public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, int size)
	{
		int pos = CommonDeserialise(in buf, size, CmdNum, ReadParamNum);
		if (pos == 0) return null;

		return new SmpmUl16bTcxoCalibValR();
	}

	/// <summary>
	/// Reported as 16 bytes like the other readings, whatever is actually packed.
	/// </summary>
	public int GetPacketSize()
	{
		return 16;
	}
}
