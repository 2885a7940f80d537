using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.Core.Events;
using Oblatia.AdminTools.DataModel.Common.UILib.ExtensionPoint;

namespace Oblatia.AdminTools.Application.Features.DeviceLibrary;

/// <summary>
/// Extensions of device libraries that plugins registered; each change is announced on the bus so
/// that the devices of that library version rebuild their trees.
/// </summary>
public sealed class DeviceLibraryExtensionRegistry(IAdminToolsEventBus eventBus) : IDeviceLibraryExtensionRegistry
{
    /// <summary>
    /// Every access locks on this list.
    /// </summary>
    private readonly List<DeviceLibraryExtensionDescription> _extensions = [];

    public void RegisterExtension(DeviceLibraryExtensionDescription extensionDescription)
    {
        lock (_extensions)
        {
            // An equal description is ignored and not announced again.
            if (_extensions.Contains(extensionDescription)) return;
            _extensions.Add(extensionDescription);
        }
        // Announced after the lock is released, so handlers run without holding it.
        eventBus.Emit(this, new ExtensionAdded { DeviceLibraryExtensionDescription = extensionDescription });
    }

    public void UnregisterExtension(DeviceLibraryExtensionDescription extensionDescription)
    {
        lock (_extensions)
            if (!_extensions.Remove(extensionDescription)) return;
        eventBus.Emit(this, new ExtensionRemoved { DeviceLibraryExtensionDescription = extensionDescription });
    }

    public IEnumerable<DeviceLibraryExtensionDescription> GetExtensions(string deviceLibraryId, string deviceLibraryVersion)
    {
        lock (_extensions)
            return _extensions.Where(x => x.DeviceLibraryId == deviceLibraryId && x.DeviceLibraryVersion == deviceLibraryVersion).ToList();
    }
}
