/*
 * Builds the set of ports the shell exposes, creating a fresh instance of each once per
 * ShellPorts. Because ShellPorts is registered as a singleton, all plugins attach to the same
 * ports.
 */
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.PluginSDK.Abstractions;
using Oblatia.AdminTools.PluginSDK.Abstractions.Ports;
using Oblatia.AdminTools.PluginShell.Ports;

namespace Oblatia.AdminTools.PluginShell;

sealed class ShellPorts : IShellPorts
{
    public ShellPorts(IAdminToolsCore core)
    {
        NetTreeCommands = new TreePort();
        NetObjectCommands = new AtNetAtObjectsPort();
        NetDeviceCommands  = new AtNetAtDevicesPort();
        BottomPanelViews = new BottomPanelViewAtPort();
        UtilityCommands = new UtilityAtPort();
        // This is the only port that needs the core, which it uses to reach the extension
        // registry.
        DeviceLibraryExtensions = new DeviceLibraryPort(core);
        // The status-bar port has no named class: it is a bare view-only PortBase whose name is
        // the property name.
        StatusBarViews = new PortBase(nameof(StatusBarViews), false, true);
        TreeNodeTopLevelCommands = new TopLevelTreeNodeCommandsPort();
    }

    public ICommandPort NetTreeCommands { get; }
    public ICommandPort NetObjectCommands { get; }
    public ICommandPort NetDeviceCommands { get; }
    public ICommandPort UtilityCommands { get; }
    public IDeviceLibraryPort DeviceLibraryExtensions { get; }
    public IViewPort BottomPanelViews { get; }
    public IViewPort StatusBarViews { get; }
    public ICommandPort TreeNodeTopLevelCommands { get; }
}
