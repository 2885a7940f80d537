namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log;

/// <summary>
/// Тип события доступа к журналам
/// </summary>
public enum AccessResult : int
{
    /// <summary>
    /// No string converter here, so JSON carries 0 or 1. Zero means access granted, so
    /// default(AccessResult) is Success.
    /// </summary>
    Success = 0,     // доступ разрешен
    Failure = 1      // доступ запрещен
}

/// <summary>
/// Определяет тип события группы учета
/// </summary>
public enum AccountingGroupEventType : byte
{
    /// <summary>
    /// В группе изменились параметры
    /// </summary>
    AccountingGroupParametersChanged = 0,

    /// <summary>
    /// Счётчик добавлен в группу учёта
    /// </summary>
    MeterAddedToAccountingGroup = 1,

    /// <summary>
    /// Счётчик удалён из группы учёта
    /// </summary>
    MeterRemovedFromAccountingGroup = 2,

    /// <summary>
    /// Установлен флаг экспорта энергии для счётчика
    /// </summary>
    MeterEnergyExportFlagSet = 3,

    /// <summary>
    /// Сброшен флаг экспорта энергии для счётчика
    /// </summary>
    MeterEnergyExportFlagUnset = 4
}

/// <summary>
/// Тип события СПД (сервер)
/// </summary>
public enum IDCEventType : byte
{
    /// <summary>
    /// There is no member for 0. default(IDCEventType) therefore has no name, and the codes start
    /// at 1.
    /// </summary>
    Connectec = 0x01,       // Сеанс соединения установлен
    Disconnected = 0x02,    // Сеанс завершен
    StateChanged = 0x03     // Состояние сеанса изменилось
}

/// <summary>
/// Состояние при работе УСПД (ввод в эксплуатацию)
/// </summary>
public enum MeterOperationCondition : byte
{
    /// <summary>
    /// Zero is Commisioning, so an unset value reads as commissioning.
    /// </summary>
    Commisioning = 0x00,  // ввод в эксплуатацию
    Decommisionning = 0x01 // вывод из эксплуатации
}
