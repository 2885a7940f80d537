/*
 * Adds to a device-library extension the extension point it targets and a factory for its root
 * tree node.
 */
namespace Oblatia.AdminTools.DataModel.Common.UILib.ExtensionPoint;

public class DeviceLibraryTreeExtensionDescription : DeviceLibraryExtensionDescription
{
    public required DevicesLibExtensionPoint ExtensionPoint { get; set; }
    public required DeviceLibraryTreeExtensionNodeFactory RootNodeFactory { get; set; }
}
