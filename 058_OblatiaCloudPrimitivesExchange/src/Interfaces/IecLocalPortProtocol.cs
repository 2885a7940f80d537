using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.Interfaces
{
    /// <summary>
    /// DlmsSpodes = 0 is the default.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum IecLocalPortProtocol : int
    {
        DlmsSpodes,
        Auto
    }

    /// <summary>
    /// This enum has no explicit base type, so it is int. OPTO = 0.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum Port
    {
        OPTO,
        COM1,
        COM2,
        COM3
    }
}
