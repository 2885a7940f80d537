/*
 * Relay choices, one load relay and four signal relays, serialized to JSON by name.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.RegisterMonitor
{
  [JsonConverter(typeof(JsonStringEnumConverter))]
  public enum RelayType
  {
    RelayLoad,
    RelaySignal1,
    RelaySignal2,
    RelaySignal3,
    RelaySignal4
  }
}
