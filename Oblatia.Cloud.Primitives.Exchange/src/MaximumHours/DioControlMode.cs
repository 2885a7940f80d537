using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.MaximumHours;

/// <summary>
/// Режимы управления разгрузочной и нагрузочной дискретных выходов.
/// Диапазон номеров режимов 0..255. Номера за пределами перечисления значения не имеют.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum DioControlMode : int
{
    /// <summary>
    /// Отсутствуют
    /// </summary>
    None = 0,

    /// <summary>
    /// Дискретный выход DO1 - разгружающее/ограничивающее, DO2 - нагрузочное
    /// </summary>
    Mode1 = 1,

    /// <summary>
    /// Дискретный выход DO2 - разгружающее/ограничивающее, DO1 - нагрузочное
    /// </summary>
    Mode2 = 2,

    /// <summary>
    /// Дискретный выход DO1 - разгружающее/ограничивающее, DI1 - нагрузочное
    /// </summary>
    Mode3 = 3,

    /// <summary>
    /// Дискретный выход DO2 - разгружающее/ограничивающее, DI1 - нагрузочное
    /// </summary>
    Mode4 = 4,

    /// <summary>
    /// Дискретный выход DO1 - разгружающее/ограничивающее, DI1 - нагрузочное
    /// </summary>
    Mode5 = 5,

    /// <summary>
    /// Дискретный выход DO2 - разгружающее/ограничивающее, DI2 - нагрузочное
    /// </summary>
    Mode6 = 6,

    /// <summary>
    /// ИМ1.0. (DO3<=DI2, DO2<=DI2)
    /// </summary>
    Mode129 = 7,

    /// <summary>
    /// ИМ2.0. (DO3<=DI2, DO2<=DI1)
    /// </summary>
    Mode130 = 8,

    /// <summary>
    /// ИМ2.1. (DO3<=DI2, DO2<=DI1)
    /// </summary>
    Mode131 = 9,

    /// <summary>
    /// Моноблок (монофазный) (режим 5 при конфигурации IO2=DO, IO3=DI) (DO1, DO2)
    /// </summary>
    Mode132 = 10,

    /// <summary>
    /// Трифазный (DO1, DO2)
    /// </summary>
    Mode133 = 11,

    /// <summary>
    /// Трифазный переключатель (режим 7) (DO1, DO2)
    /// </summary>
    Mode134 = 12,
}
