using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

/// <summary>
/// Serialized as a name in JSON; the byte value is the device code.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum ParityMode : byte
{
    /// <summary>
    /// Нет
    /// </summary>
    None = 0,

    /// <summary>
    /// Нечетный
    /// </summary>
    Odd = 1,

    /// <summary>
    /// Четный
    /// </summary>
    Even = 2
}
