using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

/// <summary>
/// Zero stands for seven bits and one for eight, so the code is not a bit count.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum DataBits : byte
{
    /// <summary>
    /// Семь бит данных
    /// </summary>
    Seven = 0,

    /// <summary>
    /// Восемь бит данных
    /// </summary>
    Eight = 1
}
