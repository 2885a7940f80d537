/*
 * Identifies a device-library extension by library id and version, with an untyped source object.
 */
namespace Oblatia.AdminTools.DataModel.Common.UILib.ExtensionPoint;

public class DeviceLibraryExtensionDescription
{
    public required string DeviceLibraryId { get; set; }
    public required string DeviceLibraryVersion { get; set; }
    public required object Source { get; set; }
}
