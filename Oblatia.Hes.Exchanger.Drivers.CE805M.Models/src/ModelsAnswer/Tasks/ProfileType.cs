using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Tasks;

/// <summary>
/// Доступные типы профилей (ProfileId)
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum ProfileType : ushort
{
    /// <summary>
    /// Итоговые на конец месяца
    /// </summary>
    TotalEndOfMonth = 0x0001,

    /// <summary>
    /// Итоговые на конец суток
    /// </summary>
    TotalEndOfDay = 0x0003,

    /// <summary>
    /// Текущие итоговые
    /// </summary>
    TotalCurrentValues = 0x0005,

    /// <summary>
    /// Коммерческий профиль
    /// </summary>
    CommercialProfile = 0x0006,

    /// <summary>
    /// Профиль параметров качества
    /// </summary>
    CircuitParameters = 0x0007,

    /// <summary>
    /// Технический профиль
    /// </summary>
    TechnicalProfile = 0x0008,

    /// <summary>
    /// Максимумы мощностей
    /// </summary>
    PowerMaximums = 0x0009
}
