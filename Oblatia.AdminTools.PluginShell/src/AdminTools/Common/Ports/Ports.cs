/*
 * Gives plugins named attachment points for commands and views. The view and command port classes
 * each hold a private PortBase whose two flags enable only one of those kinds, and they forward
 * add and remove calls to it. PortBase keeps mutable observable collections and exposes read-only
 * wrappers over them, so observers see every change while callers can only change them through the
 * add and remove methods. DeviceLibraryPort keeps no lists of its own and passes tree and
 * post-authentication extensions straight to the core's extension registry.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.UILib.ExtensionPonts;
using Oblatia.AdminTools.PluginSDK.Abstractions;
using Oblatia.AdminTools.PluginSDK.Abstractions.Ports;
using System.Collections.ObjectModel;


namespace AdminTools.Common.Ports;

/// <summary>
/// Implements both port interfaces, but the two constructor flags decide which half works: for a
/// disabled kind, Add returns false and Remove does nothing.
/// </summary>
internal class PortBase : ObservableObject, IViewPort, ICommandPort
{
    private readonly ObservableCollection<PluginCommandBase> _commands_internal = [];
    private readonly ObservableCollection<PluginViewBase> _views_Internal = [];

    public PortBase(string name, bool isCommandAvailable, bool isViewAvailable)
    {
        Name = name;
        IsAllowCommandAttaching = isCommandAvailable;
        IsAllowViewAttach = isViewAvailable;

        // The read-only wrappers are built once over the backing collections, so later additions
        // and removals show through them and raise their change notifications.
        RegisteredViews = new ReadOnlyObservableCollection<PluginViewBase>(_views_Internal);
        RegisteredCommands = new ReadOnlyObservableCollection<PluginCommandBase>(_commands_internal);
    }

    public bool IsAllowCommandAttaching { get; }
    public bool IsAllowViewAttach { get; }

    public ReadOnlyObservableCollection<PluginCommandBase> RegisteredCommands { get; }

    public bool AddCommand(PluginCommandBase command) => Add(IsAllowCommandAttaching, command, _commands_internal);

    public void RemoveCommand(PluginCommandBase command) => Remove(IsAllowCommandAttaching, command, _commands_internal);

    public string Name { get; }
    public ReadOnlyObservableCollection<PluginViewBase> RegisteredViews { get; }

    public bool AddView(PluginViewBase view) => Add(IsAllowViewAttach, view, _views_Internal);

    public void RemoveView(PluginViewBase view) => Remove(IsAllowViewAttach, view, _views_Internal);

    /// <summary>
    /// Returns true only when the item is actually appended. A disabled kind or an item already
    /// present (by Contains equality) returns false, so each item appears at most once and the hook
    /// fires only for new items.
    /// </summary>
    private bool Add<T>(bool allow, T item, ObservableCollection<T> collection)
    {
        if (!allow) return false;
        if (collection.Contains(item)) return false;

        collection.Add(item);
        OnItemAdded(item);

        return true;
    }

    /// <summary>
    /// The result of collection.Remove is not checked, so the removal hook runs whether or not the
    /// item was in the collection.
    /// </summary>
    private void Remove<T>(bool allow, T item, ObservableCollection<T> collection)
    {
        if (!allow) return;

        collection.Remove(item);
        OnItemRemoved(item);
    }

    /// <summary>
    /// Routes by runtime type to the typed hooks, testing for a command first; an item of neither
    /// type reaches no hook.
    /// </summary>
    private void OnItemAdded<T>(T item)
    {
        if (item is PluginCommandBase command) { OnCommandAdded(command); return; }
        if (item is PluginViewBase view) { OnViewAdded(view); return; }
    }

    private void OnItemRemoved<T>(T item)
    {
        if (item is PluginCommandBase command) { OnCommandRemoved(command); return; }
        if (item is PluginViewBase view) { OnViewRemoved(view); return; }
    }

    /// <summary>
    /// These hooks are empty by default; a derived port overrides them to react after the
    /// collection has already changed.
    /// </summary>
    protected virtual void OnCommandAdded(PluginCommandBase command) { }

    protected virtual void OnCommandRemoved(PluginCommandBase command) { }

    protected virtual void OnViewAdded(PluginViewBase view) { }

    protected virtual void OnViewRemoved(PluginViewBase view) { }
}

public class BottomPanelViewAtPort : IViewPort
{
    private readonly PortBase _port;

    public BottomPanelViewAtPort()
    {
        // The bottom panel accepts views only; its command flag is false, so command calls on the
        // inner port would be refused.
        _port = new("BottomPanel.Views", false, true);
    }

    public string Name => _port.Name;

    public bool AddView(PluginViewBase view) => _port.AddView(view);

    public void RemoveView(PluginViewBase view) => _port.RemoveView(view);

    public ReadOnlyObservableCollection<PluginViewBase> RegisteredViews => _port.RegisteredViews;
}
public abstract class CommandPortBase : ICommandPort
{
    private readonly PortBase _port;

    public CommandPortBase(string name)
    {
        // Command ports allow commands and refuse views.
        _port = new(name, true, false);
    }

    public string Name => _port.Name;

    public bool AddCommand(PluginCommandBase command) => _port.AddCommand(command);

    public void RemoveCommand(PluginCommandBase command) => _port.RemoveCommand(command);

    public ReadOnlyObservableCollection<PluginCommandBase> RegisteredCommands => _port.RegisteredCommands;
}

/// <summary>
/// Tree and authentication extensions both go through the same core registry, so removing one only
/// unregisters that description.
/// </summary>
internal class DeviceLibraryPort(IAdminToolsCore core) : IDeviceLibraryPort
{
    private readonly IAdminToolsCore _core = core;

    public void ExtendDeviceNodesTree(DeviceLibraryTreeExtensionDescription treeExtension)
        => _core.ExtensionRegistry.RegisterExtension(treeExtension);

    public void RemoveTreeNodeExtension(DeviceLibraryTreeExtensionDescription treeExtension)
        => _core.ExtensionRegistry.UnregisterExtension(treeExtension);

    public void AddAfterAuthAction(DeviceLibraryAuthExtensionDescription authExtension)
        => _core.ExtensionRegistry.RegisterExtension(authExtension);

    public void RemoveAfterAuthAction(DeviceLibraryAuthExtensionDescription authExtension)
        => _core.ExtensionRegistry.UnregisterExtension(authExtension);
}

/// <summary>
/// Adds no behaviour; it only gives the network tree ports a shared base type.
/// </summary>
public abstract class NetAtPort : CommandPortBase
{
    protected NetAtPort(string name) : base(name)
    {
    }
}

/// <summary>
/// Each sealed port fixes its name through the primary constructor, so one class corresponds to one
/// name.
/// </summary>
public sealed class TreePort() : NetAtPort("SidePanel.NetTree[Actions]");

public sealed class AtNetAtObjectsPort() : NetAtPort("SidePanel.NetTree.Objects[Actions]");

public sealed class AtNetAtDevicesPort() : NetAtPort("SidePanel.NetTree.Devices[Actions]");

public sealed class UtilityAtPort() : CommandPortBase("AppMenu.Utility[Actions]");

public abstract class ViewPortBase : IViewPort
{
    private readonly PortBase _port;

    public ViewPortBase(string name)
    {
        // Mirrors CommandPortBase with the flags reversed, so views are accepted and commands
        // refused.
        _port = new(name, false, true);
    }

    public string Name => _port.Name;

    public bool AddView(PluginViewBase view) => _port.AddView(view);

    public void RemoveView(PluginViewBase view) => _port.RemoveView(view);

    public ReadOnlyObservableCollection<PluginViewBase> RegisteredViews => _port.RegisteredViews;
}
