/*
 * Registers and unregisters extension descriptions, then queries the ones that match a device
 * library id and version.
 */
namespace Oblatia.AdminTools.DataModel.Common.UILib.ExtensionPoint;

public interface IDeviceLibraryExtensionRegistry
{
    void RegisterExtension(DeviceLibraryExtensionDescription extensionDescription);
    void UnregisterExtension(DeviceLibraryExtensionDescription extensionDescription);
    IEnumerable<DeviceLibraryExtensionDescription> GetExtensions(string deviceLibraryId, string deviceLibraryVersion);
}
