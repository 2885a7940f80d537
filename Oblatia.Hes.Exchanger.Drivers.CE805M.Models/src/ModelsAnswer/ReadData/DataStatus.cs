using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.ReadData;

/// <summary>
///Статус данных
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
[Flags] 
public enum DataStatus : byte
{
    /// <summary>
    /// Данные отсутствуют
    /// </summary>
    DataMissing   = 0x01,

    /// <summary>
    /// Данные ожидаются
    /// </summary>
    DataExpected  = 0x02,

    /// <summary>
    /// Данные недостоверны
    /// </summary>
    DataUnreliable = 0x04,

    /// <summary>
    /// Данные расчётные
    /// </summary>
    DataCalculated = 0x08,

    /// <summary>
    /// Данные неполные
    /// </summary>
    DataIncomplete = 0x10,

    /// <summary>
    /// Данные введены вручную
    /// </summary>
    DataEnteredManually = 0x20,

    /// <summary>
    /// Энергия низкого качества
    /// </summary>
    LowQualityEnergy = 0x40
}
