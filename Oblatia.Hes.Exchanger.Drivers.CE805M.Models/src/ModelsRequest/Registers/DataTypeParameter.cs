using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

/// <summary>
/// Codes are sparse, and their order does not follow width or signedness.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum DataTypeParameter : byte
{
    /// <summary>
    /// Без указания типа
    /// </summary>
    None = 0x00,

    /// <summary>
    /// знаковое целое 32- бит
    /// </summary>
    SignedInteger32Bit = 0x05,
    
    /// <summary>
    /// беззнаковое целое 32-бит
    /// </summary>
    UnsignedInteger32Bit = 0x06,

    /// <summary>
    /// Знаковое целое 8 бит
    /// </summary>
    SignedInteger8Bit = 0x0F,

    /// <summary>
    /// Знаковое целое 16 бит
    /// </summary>
    SignedInteger16Bit = 0x10,

    /// <summary>
    /// Беззнаковое целое 8 бит
    /// </summary>
    UnsignedInteger8Bit = 0x11,

    /// <summary>
    /// Беззнаковое целое 16 бит
    /// </summary>
    UnsignedInteger16Bit = 0x12,

    /// <summary>
    /// Вещественное 32-бит
    /// </summary>
    RealNumber32Bit = 0x17,
}
