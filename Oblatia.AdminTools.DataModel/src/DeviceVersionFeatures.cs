namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Поддерживаемые функции клиентом в отношении устройства с определённой версией.
/// </summary>
public enum DeviceVersionFeatures
{
    /// <summary>
    /// Библиотека поддерживает автоматическое определение версии устройства.
    /// </summary>
    AutoDetectVersion,

    /// <summary>
    /// Библиотека поддерживает функцию обновления встроенного ПО устройства.
    /// </summary>
    FirmwareUpdate,

    /// <summary>
    /// Библиотека устройства поддерживает работу устройства через GSM-модем.
    /// </summary>
    GSMModem,

    /// <summary>
    /// Библиотека устройства поддерживает работу устрйоства через PLC-модем.
    /// </summary>
    PLCModem
}
