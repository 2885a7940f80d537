namespace Oblatia.AdminTools.Libs.CEDevice;

/// <summary>
/// Registered in each device configuration's service container (one per resolve), for the
/// library's pages and services to take in their constructors.
/// </summary>
public class CEDeviceContext
{
}
