using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

/// <summary>
/// Band codes are indexes 0 to 2, not frequencies.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum WifiFrequencyBand : byte
{
    /// <summary>
    /// Рабочая частота 2,4 ГГц
    /// </summary>
    Band2_4GHz = 0x00,

    /// <summary>
    /// Рабочая частота 5,0 ГГц
    /// </summary>
    Band5GHz = 0x01,

    /// <summary>
    /// Рабочая частота 60,0 ГГц
    /// </summary>
    Band60GHz = 0x02,
}
