using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Tasks;

/// <summary>
/// Единица времени выполнения задания (TimeUnit)
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum TimeUnit : byte
{
    /// <summary>
    /// Однократно / Не актуально
    /// </summary>
    Aperiodic = 0x00,

    /// <summary>
    /// Секунд
    /// </summary>
    Second = 0x01,

    /// <summary>
    /// Минут
    /// </summary>
    Minute = 0x02,

    /// <summary>
    /// Часов
    /// </summary>
    Hour = 0x03,

    /// <summary>
    /// Дней
    /// </summary>
    Day = 0x04,

    /// <summary>
    /// Месяцев
    /// </summary>
    Mounth = 0x05,

    /// <summary>
    /// Лет
    /// </summary>
    Year = 0x06
}
