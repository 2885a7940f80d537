/*
 * Relay targets for an action, from None = 0 to All = 6; the later names reuse those values, and
 * Expressly, declared after AllRelays, gets 7.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.LimitersAndThresholds;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum RelayTypeForAction
{
    None,

    RelayLoad,

    RelaySignal1,

    RelaySignal2,

    RelaySignal3,

    RelaySignal4,

    All,
    // names the driver uses for the same relays
    Load = RelayLoad,
    Relay1 = RelaySignal1,
    Relay2 = RelaySignal2,
    Relay3 = RelaySignal3,
    Relay4 = RelaySignal4,
    AllRelays = All,
    Expressly,
}
