using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.LimitersAndThresholds
{
    /// <summary>
    /// Values are positions, 0 (PowerActive) to 5 (Temperature).
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum LimiterType
    {
        PowerActive,
        Current,
        Voltage,
        Imbalance,
        MagneticFieldPresent,
        Temperature
    }
}
