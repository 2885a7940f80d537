using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Node of a device's tree: a caption, an optional page and child nodes. TreeNodes stays null
/// until a child is added.
/// </summary>
public class TreeNode : ObservableObject
{
    private string _caption = "";
    private bool _checked;
    private bool _checkAll;
    private bool _isExpanded;
    private bool _isSelected;
    private bool _visible = true;
    private byte[]? _icon;

    public string Symbol { get; set; } = "";

    public string Caption
    {
        get => _caption;
        set => SetProperty(ref _caption, value);
    }

    public TreeNodesType TreeNodesType { get; set; }

    /// <summary>
    /// Node kind of the older tree model.
    /// </summary>
    public NodesTypes NodesType { get; set; }

    public byte[]? Icon
    {
        get => _icon;
        set => SetProperty(ref _icon, value);
    }

    public Page? PageObj { get; set; }

    public ObservableCollection<TreeNode>? TreeNodes { get; set; }

    /// <summary>
    /// Commands of the node (run with an Execute exchange of the node).
    /// </summary>
    public ObservableCollection<AtCommand> Commands { get; } = [];

    /// <summary>
    /// The node is selected for exchange.
    /// </summary>
    public bool Checked
    {
        get => _checked;
        set => SetProperty(ref _checked, value);
    }

    /// <summary>
    /// The node and all its descendants are selected for exchange.
    /// </summary>
    public bool CheckAll
    {
        get => _checkAll;
        set => SetProperty(ref _checkAll, value);
    }

    public bool IsExpanded
    {
        get => _isExpanded;
        set => SetProperty(ref _isExpanded, value);
    }

    public bool IsSelected
    {
        get => _isSelected;
        set => SetProperty(ref _isSelected, value);
    }

    public bool Visible
    {
        get => _visible;
        set => SetProperty(ref _visible, value);
    }

    /// <summary>
    /// True for nodes added by an extension (plugin) rather than by the device library.
    /// </summary>
    public bool IsExternal { get; set; }

    /// <summary>
    /// The extension description that created the node, if any.
    /// </summary>
    public object? SourceTag { get; set; }

    /// <summary>
    /// Called by the device after every exchange of this node, whatever its outcome.
    /// </summary>
    public TreeNodeExchangeCallback? ExchangeCallbackObj { get; set; }

    /// <summary>
    /// This node and all its descendants, depth first.
    /// </summary>
    public IEnumerable<TreeNode> Flatten => this.Linearize(x => x.TreeNodes ?? Enumerable.Empty<TreeNode>());

    /// <summary>
    /// Pages of this node and its descendants.
    /// </summary>
    public IEnumerable<Page> AllPages => Flatten.Where(x => x.PageObj is not null).Select(x => x.PageObj!);

    /// <summary>
    /// State of the node's last exchange: its page data's state, else the summary of its groups.
    /// </summary>
    public ParameterExecutionState ExecState => PageObj is null ? ParameterExecutionState.Empty
        : PageObj.Data?.ExecState ?? ParameterExecutionStates.Summary(PageObj.Groups.Select(x => x.ExecState));

    public IEnumerable<Parameter> AllParameters => AllPages.SelectMany(x => x.Groups).SelectMany(x => x.Parameters);

    public override string ToString() => Caption;
}
