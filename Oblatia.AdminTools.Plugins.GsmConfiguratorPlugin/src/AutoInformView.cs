/*
 * Avalonia user control whose constructor only loads its XAML-defined layout.
 */
using Avalonia.Controls;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;

public partial class AutoInformView : UserControl
{
    public AutoInformView()
    {
        InitializeComponent();
    }
}
