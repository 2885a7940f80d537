using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.ReadDataV2_2;

/// <summary>
/// Members carry no explicit values, so each code is its position from 0 upward; inserting or
/// reordering members shifts every later code. JSON carries the member name instead.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum DataType : byte
{
    /// <summary>
    /// Значения накопленной энергии на конец месяца
    /// </summary>
    CumulativeEndOfMonth,

    /// <summary>
    /// Значения потребленной энергии за календарный месяц
    /// </summary>
    MonthlyConsumption,

    /// <summary>
    /// Значения накопленной энергии на конец суток
    /// </summary>
    CumulativeEndOfDay,

    /// <summary>
    /// Значения потребленной энергии за сутки
    /// </summary>
    DailyConsumption,

    /// <summary>
    /// Текущие значения параметров
    /// </summary>
    CurrentValues,

    /// <summary>
    /// Коммерческий профиль
    /// </summary>
    CommercialProfile,

    /// <summary>
    /// Профиль параметров сети
    /// </summary>
    NetworkParameters,

    /// <summary>
    /// Технологический профиль
    /// </summary>
    TechnicalProfile,

    /// <summary>
    /// Профиль максимальной мощности
    /// </summary>
    MaximumPower
}
