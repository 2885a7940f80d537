/*
 * Code-behind for an Avalonia user control whose layout is defined in XAML.
 */
using Avalonia.Controls;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;

public partial class FotaSrvView : UserControl
{
    public FotaSrvView()
    {
        // Builds the XAML-defined content; named child controls exist only after this call.
        InitializeComponent();
    }
}
