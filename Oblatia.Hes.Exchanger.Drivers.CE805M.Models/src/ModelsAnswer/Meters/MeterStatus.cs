using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Meters;

/// <summary>
/// Состояние счётчика (внутреннее перечисление Meter status)
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum MeterStatus : byte
{
    /// <summary>
    /// Отсутствует
    /// </summary>
    Absent = 0x00,

    /// <summary>
    /// Доступен
    /// </summary>
    Available = 0x01,

    /// <summary>
    /// Временно недоступен
    /// </summary>
    TemporarilyUnavailable = 0x02,

    /// <summary>
    /// Обнаружен модем
    /// </summary>
    ModemFound = 0x03,

    /// <summary>
    /// Ожидает подтверждения
    /// </summary>
    PendingConfirmation = 0x04,

    /// <summary>
    /// Регистрация не удалась
    /// </summary>
    RegistrationFailed = 0x05,

    /// <summary>
    /// Автоматическое добавление не удалось
    /// </summary>
    AutoAddFailed = 0x06,

    /// <summary>
    /// Выведен из эксплуатации
    /// </summary>
    Decommissioned = 0x07,

    /// <summary>
    /// Подтверждён
    /// </summary>
    Confirmed = 0x08
}
