using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Data of one device made by its library: the version, the session settings and the tree of nodes.
/// </summary>
public class DeviceData(DeviceVersion deviceVersion)
{
    public DeviceVersion DeviceVersion { get; } = deviceVersion;

    /// <summary>
    /// Null until session settings are given.
    /// </summary>
    public DeviceSessionData? Session { get; set; }

    public ObservableCollection<TreeNode> TreeNodes { get; } = [];
}
