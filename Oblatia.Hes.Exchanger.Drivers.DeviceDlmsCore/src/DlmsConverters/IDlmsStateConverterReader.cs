using Gurux.DLMS.Enums;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsConverters;

/// <summary>
/// Конвертер результата операции чтения
/// </summary>
internal interface IDlmsStateConverterReader
{
	/// <summary>
	/// Конвертировать результат операции чтения
	/// </summary>
	/// <param name="input">Результат операции чтения</param>
	/// <param name="index">Индекс атрибута для чтения</param>
	/// <param name="dataType">Тип результата операции чтения</param>
	string Parse(object input, int index, DataType dataType);
}
