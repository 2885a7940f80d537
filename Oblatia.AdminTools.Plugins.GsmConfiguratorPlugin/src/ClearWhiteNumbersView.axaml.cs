/*
 * Avalonia user control whose constructor only loads its XAML layout.
 */
using Avalonia.Controls;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;

public partial class ClearWhiteNumbersView : UserControl
{
    public ClearWhiteNumbersView()
    {
        // Without this call, the control renders none of its markup.
        InitializeComponent();
    }
}
