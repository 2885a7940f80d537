using Oblatia.AdminTools.DataModel.Common.UILib.ExtensionPoint;

namespace Oblatia.AdminTools.PluginSDK.Abstractions.Ports
{
    /// <summary>
    /// Extends device libraries: tree nodes added to a device version's tree, and actions run after
    /// a session's authentication.
    /// </summary>
    public interface IDeviceLibraryPort
    {
        void ExtendDeviceNodesTree(DeviceLibraryTreeExtensionDescription treeExtension);
        void RemoveTreeNodeExtension(DeviceLibraryTreeExtensionDescription treeExtension);
        void AddAfterAuthAction(DeviceLibraryAuthExtensionDescription authExtension);
        void RemoveAfterAuthAction(DeviceLibraryAuthExtensionDescription authExtension);
    }
}
