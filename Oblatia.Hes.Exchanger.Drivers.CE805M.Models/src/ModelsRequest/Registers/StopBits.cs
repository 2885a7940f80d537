using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

/// <summary>
/// The device code is one less than the number of stop bits.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum StopBits : byte
{
    /// <summary>
    /// Один стоп-бит
    /// </summary>
    One = 0,

    /// <summary>
    /// Два стоп-бита
    /// </summary>
    Two = 1,
}
