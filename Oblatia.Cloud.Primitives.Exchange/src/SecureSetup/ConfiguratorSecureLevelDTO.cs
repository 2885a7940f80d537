using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.SecureSetup
{
    /// <summary>
    /// High = 0 is the default.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum ConfiguratorSecureLevelDTO : int
    {
        High,

        HighGmac,
        // the level at which the GMAC security policy applies
        ConfigurationPlusMonitoring = HighGmac,
    }
}
