using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.MaximumHours;

/// <summary>
/// Положения реле
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum SwitchPositionRelay : int
{
    /// <summary>
    /// Авто
    /// </summary>
    Auto = 0,

    /// <summary>
    /// Всегда включено
    /// </summary>
    AlwaysOn = 1,

    /// <summary>
    /// Всегда выключено
    /// </summary>
    AlwaysOff = 2,
}
