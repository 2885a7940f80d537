using Avalonia.Controls;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;

/// <summary>
/// Interaction logic for Gx01StateView.axaml
/// </summary>
public partial class Gx01StateView : UserControl
{
    public Gx01StateView()
    {
        // Loads the markup; its ReflectionBindings resolve property names on the DataContext at
        // runtime.
        InitializeComponent();
    }
}
