namespace Oblatia.AdminTools.DataModel.Common.UILib;

/// <summary>
/// Offline is zero, so a default-initialized status is Offline.
/// </summary>
public enum DeviceSessionStatus
{
    /// <summary>
    /// Устройство недоступно для записи и чтения.
    /// </summary>
    Offline,

    /// <summary>
    /// Устройство доступно для записи и чтения.
    /// </summary>
    Online,

    /// <summary>
    /// Устройство занято. Соединение было закрыто (для освобождения COM порта).
    /// </summary>
    Idle,
    // Names callers use for the members above.
    Closed = Offline, Close = Offline, None = Offline, Off = Offline,
    Opened = Online, Opening = Online
}
