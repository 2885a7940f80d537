using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.MaximumHours;

/// <summary>
/// Состояние отключения/подключения
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum SwitchControlState : int
{
    /// <summary>
    /// Разомкнуто
    /// </summary>
    Disconnected = 0,

    /// <summary>
    /// Замкнуто
    /// </summary>
    Connected = 1,

    /// <summary>
    /// Готово к повторному замыканию
    /// </summary>
    ReadyForReconnection = 2,
}
