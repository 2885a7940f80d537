namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Settings of a session with a device; Timeout is in seconds.
/// </summary>
public class DeviceSessionData
{
    public int Timeout { get; set; }
    public string? DestinationAddr { get; set; }
    public string? UserName { get; set; }
    public string? Password { get; set; }
}
