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
        TcpUdp,
        // names the pages and the driver use; the driver reads the port bit as the profile
        OpticOrModem = TcpUdp,
        RS = Hdlc,
        Enable = TcpUdp,
    }
}
