/*
 * Local port protocol choices, serialized to JSON by member name.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange
{
  [JsonConverter(typeof(JsonStringEnumConverter))]
  public enum IecLocalPortProtocol
  {
    DlmsSpodes,
    Auto
  }
}
