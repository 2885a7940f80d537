/*
 * Master meter port choices, serialized to JSON by member name.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.MasterMeter
{
  [JsonConverter(typeof(JsonStringEnumConverter))]
  public enum Port
  {
    OPTO,
    COM1,
    COM2,
    COM3
  }
}
