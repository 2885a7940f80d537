using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.Interfaces
{
    /// <summary>
    /// Hdlc = 0 is the default.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum ActiveComProfile : int
    {
        Hdlc,
        TcpUdp
    }
}
