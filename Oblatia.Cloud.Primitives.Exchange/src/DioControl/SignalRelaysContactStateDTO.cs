/*
 * Holds the optional contact state of four signal relays, readable by position, by short name or
 * by relay enum; a null entry carries no state for that relay.
 */
#pragma warning disable CS1591
namespace Oblatia.Cloud.Primitives.Exchange.DioControl;


public record SignalRelaysContactStateDTO(bool? RelaySignal1, bool? RelaySignal2, bool? RelaySignal3, bool? RelaySignal4)
{
    /// <summary>
    /// Positions 0 to 3 map to relays 1 to 4, so this[2] gives RelaySignal3, boxed as object; any
    /// other index throws IndexOutOfRangeException.
    /// </summary>
    public object? this[int index] => index switch
    {
        0 => RelaySignal1,
        1 => RelaySignal2,
        2 => RelaySignal3,
        3 => RelaySignal4,
        _ => throw new IndexOutOfRangeException(),
    };

    /// <summary>Short names the driver's write uses for the four relay states.</summary>
    [System.Text.Json.Serialization.JsonIgnore] public bool? S1 => RelaySignal1;
    [System.Text.Json.Serialization.JsonIgnore] public bool? S2 => RelaySignal2;
    [System.Text.Json.Serialization.JsonIgnore] public bool? S3 => RelaySignal3;
    [System.Text.Json.Serialization.JsonIgnore] public bool? S4 => RelaySignal4;

    /// <summary>
    /// Unlike the indexer, an unmapped enum value yields null instead of throwing, so a null result
    /// can mean either no state or no such relay.
    /// </summary>
    public bool? GetRelayState(RelaySignalType relay) => relay switch
    {
        RelaySignalType.SignalRelay1 => RelaySignal1,
        RelaySignalType.SignalRelay2 => RelaySignal2,
        RelaySignalType.SignalRelay3 => RelaySignal3,
        RelaySignalType.SignalRelay4 => RelaySignal4,
        _ => null,
    };
}
