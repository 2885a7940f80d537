using Oblatia.AdminTools.DataModel.Contracts;

namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// An exchange of a library device over tree nodes: the action, the nodes, where progress goes and
/// which view to refresh.
/// </summary>
public record DeviceTreeNodeExchangeRequest(
    Actions Action,
    List<TreeNode> Nodes,
    UpdateProgressDelegate ProgressUpdate,
    RefreshView RefreshView);
