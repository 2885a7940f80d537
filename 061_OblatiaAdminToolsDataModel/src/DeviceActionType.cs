namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Описывает описание типов событий вида воздействия на устройство.
/// </summary>
public enum DeviceActionType
{
    /// <summary>
    /// Событие чтения данных устройства.
    /// </summary>
    Read,

    /// <summary>
    /// Событие записи данных устройства.
    /// </summary>
    Write,

    /// <summary>
    /// Событие выполнения команды на устройстве.
    /// </summary>
    Execute,

    /// <summary>
    /// Событие отмены выполнения действия на устройстве.
    /// </summary>
    Cancel,

    /// <summary>
    /// Чтение всей доступной информации у единицы устройства.
    /// </summary>
    ReadAll
}
