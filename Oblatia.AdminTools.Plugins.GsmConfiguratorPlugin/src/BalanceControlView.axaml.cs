/*
 * Avalonia user control whose code-behind only loads its XAML-defined layout.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;

public partial class BalanceControlView : UserControl
{
    public BalanceControlView()
    {
        // Builds the visual tree from the paired XAML markup.
        InitializeComponent();
    }
}
