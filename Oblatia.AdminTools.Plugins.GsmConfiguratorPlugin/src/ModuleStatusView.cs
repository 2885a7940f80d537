/*
 * Avalonia user control whose constructor only builds its markup-declared layout.
 */
namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;

public partial class ModuleStatusView : Avalonia.Controls.UserControl
{
    public ModuleStatusView()
    {
        InitializeComponent();
    }
}
