namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DeviceCommon;

/// <summary>
/// Информация о дополнительных моделях для СТО (АРОН, АР-сплиттер, РИМ-10)
/// </summary>
internal enum ModelAdditionalInfo
{
    /// <summary>
    /// Признак СТО для модели АРОН
    /// </summary>
    Aron,
    /// <summary>
    /// Признак СТО для модели АРСПЛТ
    /// </summary>
    Splt,
    /// <summary>
    /// Признак СТО для модели РИМ-10
    /// </summary>
    R10
}
