using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GeneralCommands.CEAC_R_CIPS_STATE;

/// <summary>
/// Режим высокой производительности каналов связи R5
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum HighPerformanceModes : sbyte
{
    /// <summary>
    /// Uses sbyte so that -1 can be stored. Dynamic is 0, so default(HighPerformanceModes) is
    /// Dynamic.
    /// </summary>
    Minimal = -1,
    Dynamic = 0x00, 
    High = 0x01
}

/// <summary>
/// Состояние линии интерфейса прямого доступа для СПОДЭС/AS300
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum InterfaceLineState : sbyte
{
    /// <summary>
    /// Same sign and magnitude scheme as ProtectionLine. Negative is open, positive is closed,
    /// magnitude 2 is used, and 0 is unknown.
    /// </summary>
    OpenButUsed = -2,
    OpenUnused = -1,
    Unknown = 0,
    ClosedUnused = 1,
    ClosedUsed = 2
}

/// <summary>
/// Время действия ключа
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum KeyValidityPeriod : sbyte
{
    /// <summary>
    /// Unknown is -1. Zero is AboveThreshold, so an unset field reads as above threshold rather
    /// than unknown.
    /// </summary>
    Unknown = -1,
    AboveThreshold = 0x00,
    BelowThreshold = 0x01,
    Expired = 0x02
}

/// <summary>
/// Режим формирования USB-пакетов
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum UsbPacketMode : byte
{
    /// <summary>
    /// Codes 1 and 3 both split the last byte. Match them by code, not by name.
    /// </summary>
    AsIs = 0,
    SplitLastByte = 1,
    ZeroLengthPacket = 2,
    SplitLastByteAlt = 3
}
