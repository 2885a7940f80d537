/*
 * Code-behind for an Avalonia user control whose content is defined in XAML markup.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;

public partial class KeepAliveForSocketOneView : UserControl
{
    public KeepAliveForSocketOneView()
    {
        // Builds the control's content from its markup; named elements exist only after this call.
        InitializeComponent();
    }
}
