using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.LimitersAndThresholds
{
    /// <summary>
    /// P = 0 is the default.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum LimiterPowerMonitoredValue 
    {
        P,
        Pe,
        Psum,
    }
}
