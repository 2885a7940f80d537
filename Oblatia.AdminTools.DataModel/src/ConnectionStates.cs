/*
 * Three connection states. Every later name equals Connected (0) or Disconnected (1).
 */
namespace Oblatia.AdminTools.DataModel;

public enum ConnectionStates
{
    Connected,
    Disconnected,
    /// <summary>
    /// Value 2. It is the only state with no aliases.
    /// </summary>
    Disconnected_LastAttemptFailed,
    // Names callers use for the members above.
    Connect = Connected, Opened = Connected, Onl = Connected, Online = Connected, Up = Connected,
    Ready = Connected,
    Disconnect = Disconnected, Offl = Disconnected, Lost = Disconnected, NotConnected = Disconnected,
    Free = Disconnected
}
