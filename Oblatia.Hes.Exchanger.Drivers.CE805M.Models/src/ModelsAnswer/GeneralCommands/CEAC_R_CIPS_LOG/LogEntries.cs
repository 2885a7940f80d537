using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GeneralCommands.CEAC_R_CIPS_LOG;

/// <summary>
/// Статус состояния ключа
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum KeyStatus : sbyte
{
    /// <summary>
    /// KeyStatus uses a signed byte so that -2 fits. Only -2 and 1 have names.
    /// </summary>
    None = -2,
    ConnectionFailure = 1,
}

/// <summary>
/// Состояние контура защиты (КЗ)
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum ProtectionContour : byte
{
    Off = 0x00,
    On = 0x01,
    Arming = 0x02
}

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum ProtectionLineState : sbyte
{
    Open = -1,
    NotSupported = 0,
    Closed = 1
}

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum ProtectionLine : sbyte
{
    /// <summary>
    /// The sign gives the line state: a negative value is open and a positive value is closed. The
    /// size shows activity: 2 is active and 1 is idle, so -2 means open and active.
    /// </summary>
    OpenActive = -2,
    OpenIdle = -1,
    Unknown = 0,
    ClosedIdle = 1,
    ClosedActive = 2
}
