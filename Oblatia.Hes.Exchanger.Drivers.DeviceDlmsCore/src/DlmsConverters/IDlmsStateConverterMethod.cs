using Gurux.DLMS.Enums;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsConverters;

/// <summary>
/// Конвертер входного параметра команды DLMS
/// </summary>
internal interface IDlmsStateConverterMethod
{
	/// <summary>
	/// Конвертация входного параметра команды DLMS
	/// </summary>
	/// <param name="input">Входной параметр команды DLMS</param>
	/// <param name="index">Индекс атрибута для чтения</param>
	/// <param name="dataType">Тип входного параметра команды DLMS</param>
	object Parse(object input, int index, DataType dataType);
}
