namespace Oblatia.Hes.Exchanger.Drivers.BiSync.CeaProtocol;

/// <summary>
/// Session settings of a BiSync (CE A) unit, taken from the PROTO_BISYNC protocol settings: the user
/// that logs in and how long the unit keeps an idle session.
/// </summary>
public class CE_A_Settings
{
    public string UserName { get; set; } = string.Empty;

    public string Password { get; set; } = string.Empty;

    /// <summary>
    /// Sent with the login in 5-second units.
    /// </summary>
    public TimeSpan SessionTimeOut { get; set; } = TimeSpan.FromMinutes(5);
}
