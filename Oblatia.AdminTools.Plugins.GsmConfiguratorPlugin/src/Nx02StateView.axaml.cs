/*
 * Code-behind for an Avalonia user control whose layout is defined in XAML.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;

public partial class Nx02StateView : UserControl
{
    public Nx02StateView()
    {
        // Loads the markup; named controls are unset until this runs.
        InitializeComponent();
    }
}
