using Oblatia.Hes.Exchanger.Core.Abstractions;
using Gurux.DLMS.Enums;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsConverters;

/// <summary>
/// Конвертер результата операции записи
/// </summary>
internal interface IDlmsStateConverterWriter
{
	/// <summary>
	/// Конвертировать результат операции записи
	/// </summary>
	/// <param name="input">Результат операции записи</param>
	/// <param name="index">Индекс атрибута для чтения</param>
	/// <param name="dataType">Тип результата операции записи</param>
	/// <param name="rintime">Внешний контекст, из которого могут быть загружены данные</param>
	object Parse(object input, int index, DataType dataType, Runtime rintime = null);
}
