/*
 * Library extension description carrying a required handler run after authentication completes.
 */
namespace Oblatia.AdminTools.DataModel.Common.UILib.ExtensionPoint;

public class DeviceLibraryAuthExtensionDescription : DeviceLibraryExtensionDescription
{
    public required AfterAuthCompleteDelegate OnAfterAuthHandler { get; set; }
}
