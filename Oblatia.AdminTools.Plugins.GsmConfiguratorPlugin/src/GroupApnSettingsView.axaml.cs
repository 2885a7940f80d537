/*
 * Code-behind for an Avalonia user control whose layout is defined in its paired XAML markup.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Shared.i18n;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;

public partial class GroupApnSettingsView : UserControl
{
    public GroupApnSettingsView()
    {
        // Builds the controls declared in that markup, so they exist before the view is shown.
        InitializeComponent(true);
    }
}
