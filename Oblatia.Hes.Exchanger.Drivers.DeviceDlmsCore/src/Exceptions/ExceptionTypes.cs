namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Exceptions;

/// <summary>
/// Типы исключительных ситуаций драйвера
/// </summary>
public enum ExceptionTypes
{
	/// <summary>
	/// Не найден объект в моделе ПУ
	/// </summary>
	NotFoundDlmsObject = 0
}
