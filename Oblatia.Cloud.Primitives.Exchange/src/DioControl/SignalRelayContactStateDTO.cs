/*
 * Pairs one signal relay with its contact state, true or false.
 */
#pragma warning disable CS1591
namespace Oblatia.Cloud.Primitives.Exchange.DioControl;


public record SignalRelayContactStateDTO(RelaySignalType Relay, bool State);
