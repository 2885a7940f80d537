namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// What is known of a device when its session opens.
/// </summary>
public class DeviceInformation
{
}
