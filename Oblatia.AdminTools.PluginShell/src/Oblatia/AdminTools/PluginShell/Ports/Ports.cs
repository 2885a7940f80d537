/*
 * Defines the named attachment points where plugins hang commands or views. PortBase holds an
 * observable command list and an observable view list, and a flag for each decides whether adds
 * and removes on that list take effect. The public port classes each wrap a PortBase enabled for
 * one kind only, fix its name and expose read-only views of its lists. DeviceLibraryPort keeps no
 * lists; it forwards tree and post-authentication extensions to the core's extension registry.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.PluginSDK.Abstractions;
using Oblatia.AdminTools.PluginSDK.Abstractions.Ports;

namespace Oblatia.AdminTools.PluginShell.Ports;

public sealed class AtNetAtDevicesPort : NetAtPort
{
    public AtNetAtDevicesPort() 
        : base("SidePanel.NetTree.Devices[Actions]")
    {
    }
}

public sealed class AtNetAtObjectsPort : NetAtPort
{
    public AtNetAtObjectsPort() 
        : base("SidePanel.NetTree.Objects[Actions]")
    {
    }
}

/// <summary>
/// Has the same shape as ViewPortBase, but its name is fixed to the bottom panel's and it cannot be
/// subclassed.
/// </summary>
public class BottomPanelViewAtPort : IViewPort
{
    private readonly PortBase _port;
    
    public BottomPanelViewAtPort()
    {
        _port = new PortBase("BottomPanel.Views", false, true);
    }
    
    public string Name => _port.Name;
    public bool AddView(PluginViewBase view) => _port.AddView(view);
    public void RemoveView(PluginViewBase view)=> _port.RemoveView(view);
    public ReadOnlyObservableCollection<PluginViewBase> RegisteredViews => _port.RegisteredViews;
}

/// <summary>
/// Subclasses only supply the name, and every member delegates to an inner PortBase that accepts
/// commands and refuses views.
/// </summary>
public abstract class CommandPortBase :  ICommandPort
{
    private readonly PortBase _port;
    
    public CommandPortBase(string name)
    {
        _port = new PortBase(name, true, false);
    }
    
    public string Name => _port.Name;
    public bool AddCommand(IPluginCommandDescription command) => _port.AddCommand(command);
    public void RemoveCommand(IPluginCommandDescription command) => _port.RemoveCommand(command);
    public ReadOnlyObservableCollection<IPluginCommandDescription> RegisteredCommands => _port.RegisteredCommands;
}

/// <summary>
/// Registering and unregistering both go straight to the core's ExtensionRegistry, so duplicate and
/// missing entries are handled however that registry handles them.
/// </summary>
class DeviceLibraryPort : IDeviceLibraryPort
{
    private readonly Oblatia.AdminTools.DataModel.IAdminToolsCore _core;
    
    public DeviceLibraryPort(Oblatia.AdminTools.DataModel.IAdminToolsCore core)
    {
        _core = core;
    }
    
    public void ExtendDeviceNodesTree(Oblatia.AdminTools.DataModel.Common.UILib.ExtensionPoint.DeviceLibraryTreeExtensionDescription treeExtension)
    {
        _core.ExtensionRegistry.RegisterExtension(treeExtension);       
    }

    public void RemoveTreeNodeExtension(Oblatia.AdminTools.DataModel.Common.UILib.ExtensionPoint.DeviceLibraryTreeExtensionDescription treeExtension)
    {
        _core.ExtensionRegistry.UnregisterExtension(treeExtension);       
    }

    public void AddAfterAuthAction(Oblatia.AdminTools.DataModel.Common.UILib.ExtensionPoint.DeviceLibraryAuthExtensionDescription authExtension)
    {
        _core.ExtensionRegistry.RegisterExtension(authExtension);       
    }
    
    public void RemoveAfterAuthAction(Oblatia.AdminTools.DataModel.Common.UILib.ExtensionPoint.DeviceLibraryAuthExtensionDescription authExtension)
    {
        _core.ExtensionRegistry.UnregisterExtension(authExtension);     
    }  
}

/// <summary>
/// Adds nothing over CommandPortBase and serves as the common base for the ports derived from it
/// below.
/// </summary>
public abstract class NetAtPort : CommandPortBase
{
    protected NetAtPort(string name) : base(name)
    {
    }
}

/// <summary>
/// Backs every port. The two flags, fixed at construction, decide which of Add and Remove act, and
/// the read-only wrappers track the inner collections live.
/// </summary>
class PortBase : ObservableObject, IViewPort, ICommandPort 
{
    private readonly ObservableCollection<IPluginCommandDescription> _commands_internal = new();
    private readonly ObservableCollection<PluginViewBase> _views_Internal = new();
    
    public PortBase(string name, bool isCommandAvailable, bool isViewAvailable)
    {
        Name = name;
        IsAllowCommandAttaching = isCommandAvailable;
        IsAllowViewAttach = isViewAvailable;

        // These wrap the private lists rather than copying them, so later adds and removes show
        // through and raise change events for subscribers.
        RegisteredViews = new(_views_Internal);
        RegisteredCommands = new(_commands_internal);
    }

    public bool IsAllowCommandAttaching { get; }
    public bool IsAllowViewAttach { get; }
    public ReadOnlyObservableCollection<IPluginCommandDescription> RegisteredCommands { get; }
    public bool AddCommand(IPluginCommandDescription command) => Add(IsAllowCommandAttaching, command, _commands_internal);
    public void RemoveCommand(IPluginCommandDescription command) => Remove(IsAllowCommandAttaching, command, _commands_internal);
    public string Name { get; }
    public ReadOnlyObservableCollection<PluginViewBase> RegisteredViews { get; }
    public bool AddView(PluginViewBase view) => Add(IsAllowViewAttach, view, _views_Internal);

    public void RemoveView(PluginViewBase view) => Remove(IsAllowViewAttach, view, _views_Internal);

    /// <summary>
    /// Returns false without touching the list when the kind is disallowed or the item is already
    /// present under default equality, so adding the same command twice leaves one entry. On a
    /// view-only port, for example, AddCommand always returns false.
    /// </summary>
    private bool Add<T>(bool allow, T item, ObservableCollection<T> collection)
    {
        if(!allow) return false;
        if(collection.Contains(item)) return false;
        
        collection.Add(item); 
        OnItemAdded(item);   
        return true;
    }
    
    /// <summary>
    /// When allowed, removes the item and then calls OnItemRemoved, which runs even if the item was
    /// not in the list.
    /// </summary>
    private void Remove<T>(bool allow, T item, ObservableCollection<T> collection)
    {
        if(!allow) return;
        collection.Remove(item);
        OnItemRemoved(item);
    }
    
    /// <summary>
    /// Dispatches on the runtime type, so a command that implements IPluginCommandDescription
    /// without deriving from PluginCommandBase is stored but reaches no hook.
    /// </summary>
    private void OnItemAdded<T>(T item)
    {
        switch (item)
        {
            case PluginCommandBase command:
                OnCommandAdded(command); 
                return;
            case PluginViewBase view:
                OnViewAdded(view);
                return;
        }
    }

    private void OnItemRemoved<T>(T item)
    {
        switch (item)
        {
            case PluginCommandBase command:
                OnCommandRemoved(command); 
                return;
            case PluginViewBase view:
                OnViewRemoved(view);
                return;
        }
    }
    /// <summary>
    /// Each of these empty hooks runs after the collection has already changed.
    /// </summary>
    protected virtual void OnCommandAdded(PluginCommandBase command)
    {
    }
    
    protected virtual void OnCommandRemoved(PluginCommandBase command)
    {
    }
    
    protected virtual void OnViewAdded(PluginViewBase view)
    {
        
    }

    protected virtual void OnViewRemoved(PluginViewBase view)
    {
    }
}

public sealed class TopLevelTreeNodeCommandsPort : CommandPortBase
{
    public TopLevelTreeNodeCommandsPort() 
        : base("TreeNode.TopLeve[Actions]")
    {
    }
}

public sealed class TreePort : NetAtPort
{
    public TreePort() 
        : base("SidePanel.NetTree[Actions]")
    {
    }
}

public sealed class UtilityAtPort : CommandPortBase
{
    public UtilityAtPort() 
        : base("AppMenu.Utility[Actions]")
    {
    }
}

/// <summary>
/// Subclasses supply the name, and everything delegates to a PortBase that accepts views and
/// refuses commands.
/// </summary>
public abstract class ViewPortBase : IViewPort
{
    private readonly PortBase _port;
    
    public ViewPortBase(string name)
    {
        _port = new PortBase(name, false, true);
    }
    
    public string Name => _port.Name;
    public bool AddView(PluginViewBase view) => _port.AddView(view);
    public void RemoveView(PluginViewBase view)=> _port.RemoveView(view);
    public ReadOnlyObservableCollection<PluginViewBase> RegisteredViews => _port.RegisteredViews;
}
