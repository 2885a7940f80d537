/*
 * Avalonia user control whose constructor only loads its layout from the paired markup.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;

public partial class GroupIpv4SettingsView : UserControl
{
    public GroupIpv4SettingsView()
    {
        // Must run before any code touches named child controls.
        InitializeComponent();
    }
}
