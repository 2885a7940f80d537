using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.MaximumHours
{
    /// <summary>
    /// Disable = 0 is the default.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum CalculationMaximums : int
    {
        Disable,
        AroundClock,
        OnInterval,
    }
}
