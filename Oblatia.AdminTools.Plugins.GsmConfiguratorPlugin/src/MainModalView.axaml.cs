/*
 * Avalonia user control that loads its layout from paired XAML markup when constructed.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;

public partial class MainModalView : UserControl
{
    public MainModalView()
    {
        // Named markup controls exist only after this returns.
        InitializeComponent();
    }

    private void Button_Click(object? sender, RoutedEventArgs e)
    {
    }
}
