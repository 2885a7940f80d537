/*
 * Avalonia user control whose constructor loads its layout from the paired XAML markup.
 */
using Avalonia.Controls;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;

public partial class ReserveApnsCtrlView : UserControl
{
    public ReserveApnsCtrlView()
    {
        this.InitializeComponent();
    }
}
