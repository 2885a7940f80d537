namespace Oblatia.AdminTools.DataModel.UILib.ExtensionPonts;

/// <summary>
/// Binds an extension to one HES Exchanger library, identified by its id and version.
/// </summary>
public class DeviceLibraryExtensionDescription
{
    /// <summary>
    /// DeviceLibrary Id (HES Exchanger lib).
    /// Example: "DC_WIN"
    /// </summary>
    public required string DeviceLibraryId { get; set; }
    /// <summary>
    /// DeviceLibrary version (HES Exchanger lib).
    /// Example: "1.7"
    /// </summary>
    public required string DeviceLibraryVersion { get; set; }
    /// <summary>
    /// Extension implementation source
    /// Must implement the corresponding extension interface
    /// </summary>
    public required object Source { get; set; }
}

/// <summary>
/// Extension that supplies a handler of type AfterAuthCompleteDelegate.
/// </summary>
public class DeviceLibraryAuthExtensionDescription : DeviceLibraryExtensionDescription
{
    public required AfterAuthCompleteDelegate OnAfterAuthHandler { get; set; }
}

/// <summary>
/// Extension that adds a root tree node at the given extension point, built by RootNodeFactory.
/// </summary>
public class DeviceLibraryTreeExtensionDescription : DeviceLibraryExtensionDescription
{
    /// <summary>
    /// Target extension point
    /// </summary>
    public required DevicesLibExtensionPoint ExtensionPoint { get; set; }
    /// <summary>
    /// Root item node factory
    /// </summary>
    public required Func<string, TreeNode> RootNodeFactory { get; set; }
}
