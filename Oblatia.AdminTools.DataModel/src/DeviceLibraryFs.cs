using System.Globalization;

namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Description of a device UI library: its device class, the channels and protocols it can use and
/// the device versions it supports.
/// </summary>
public class DeviceLibraryFs : DirectoryLibraryFs, IAtLibrary
{
    public DeviceLibraryFs()
    {
        LibraryType = LibraryType.Device;
    }

    public DeviceClasses DeviceClass { get; set; }

    /// <summary>
    /// Image shown in the devices panel (an SKImage).
    /// </summary>
    public object? PanelDevicesImage { get; set; }

    /// <summary>
    /// Symbols of the channel libraries the device can be reached through, e.g. "CHAN_TYPE_TCP".
    /// </summary>
    public List<string> CommChannelsIds { get; set; } = new();

    /// <summary>
    /// Symbols of the protocol libraries the device speaks, e.g. "PROTO_DLMS".
    /// </summary>
    public List<string> ExchProtocolsIds { get; set; } = new();

    public List<DeviceVersion> DevVersions { get; set; } = new();

    public virtual void LanguageSet(CultureInfo culture)
    {
    }
}
