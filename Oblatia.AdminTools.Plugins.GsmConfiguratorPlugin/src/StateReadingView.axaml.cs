/*
 * Code-behind for an Avalonia user control whose layout comes from its paired XAML markup.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;

public partial class StateReadingView : UserControl
{
    public StateReadingView()
    {
        // Builds the controls from that markup, so they exist only after this call.
        InitializeComponent();
    }

    private void Button_Click(object? sender, Avalonia.Interactivity.RoutedEventArgs e)
    {
    }
}
