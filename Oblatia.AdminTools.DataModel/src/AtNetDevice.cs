using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Core.Model;

namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Device of the net: its data tree from the device library and its place in the net.
/// </summary>
public abstract partial class AtNetDevice : ObservableObject, IListItems<AtNetDevice>
{
    [ObservableProperty]
    private string? _caption;

    [ObservableProperty]
    private string? _serialNumber;

    /// <summary>
    /// The device takes part in exchanges of the whole net.
    /// </summary>
    [ObservableProperty]
    private bool _checkedInNetMode;

    [ObservableProperty]
    private TreeNode? _selectedNode;

    public abstract DeviceData Data { get; }

    /// <summary>
    /// Every node of the device tree, each root followed by its subtree.
    /// </summary>
    public IEnumerable<TreeNode> AllNodes => Data.TreeNodes.SelectMany(x => x.Flatten);

    /// <summary>
    /// Pages of the tree; a page reached from several nodes comes once.
    /// </summary>
    public IEnumerable<Page> AllPages => Data.TreeNodes.SelectMany(x => x.AllPages).Distinct();

    public IEnumerable<Parameter> AllParameters => Data.TreeNodes.SelectMany(x => x.AllParameters).Distinct();

    /// <summary>
    /// Hands data that came from outside a session (e.g. a push) to the device library.
    /// </summary>
    public abstract void Inject(MeasurementDescriptor measurementDescriptor, TimestampSequence<Measurement> dataSequence);
    public abstract void Inject(StateDescriptor state, string value);

    /// <summary>
    /// Reads or writes the parameters through the device's session (a scenario's exchange step);
    /// a device that has no session can't.
    /// </summary>
    public virtual Task<ActionResult> ExchangeExecute(DeviceActionType action, List<Parameter> parameters, CancellationToken cancellationToken = default) =>
        throw new NotSupportedException("The device has no session to exchange through");
}
