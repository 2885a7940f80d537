/*
 * Communication profile choices, serialized to JSON by member name, not number.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange
{
  [JsonConverter(typeof(JsonStringEnumConverter))]
  public enum ActiveComProfile
  {
    Hdlc,
    TcpUdp
  }
}
