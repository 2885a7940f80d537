/*
 * Builds a TreeNode for a device from its id, the device object and a runtime.
 */
namespace Oblatia.AdminTools.DataModel.Common.UILib.ExtensionPoint;

public delegate TreeNode DeviceLibraryTreeExtensionNodeFactory(
    string deviceId,
    AtNetDevice device,
    Hes.Exchanger.Core.Abstractions.Runtime runtime);
