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
        // names the limiter page uses: A+ (P), A- (Pe), A+ and A- (Psum)
        SumP = P,
        SumP_N = Pe,
        SumP_P = Psum,
    }
}
