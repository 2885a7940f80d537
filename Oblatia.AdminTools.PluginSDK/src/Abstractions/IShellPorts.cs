using Oblatia.AdminTools.PluginSDK.Abstractions.Ports;

namespace Oblatia.AdminTools.PluginSDK.Abstractions
{
    /// <summary>
    /// The places of the main window that plugins attach commands and views to.
    /// </summary>
    public interface IShellPorts
    {
        ICommandPort NetTreeCommands { get; }
        ICommandPort NetObjectCommands { get; }
        ICommandPort NetDeviceCommands { get; }
        ICommandPort UtilityCommands { get; }
        IDeviceLibraryPort DeviceLibraryExtensions { get; }
        IViewPort BottomPanelViews { get; }
        IViewPort StatusBarViews { get; }
        ICommandPort TreeNodeTopLevelCommands { get; }
    }
}
