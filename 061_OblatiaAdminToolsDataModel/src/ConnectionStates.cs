namespace Oblatia.AdminTools.DataModel;

public enum ConnectionStates
{
    /// <summary>
    /// Connected is zero, so a default-initialized value reads as Connected.
    /// </summary>
    Connected,
    Disconnected,
    Disconnected_LastAttemptFailed
}
