/*
 * Avalonia user control whose constructor only builds its markup-declared layout.
 */
using Avalonia.Controls;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;

public partial class ModulSettingsView : UserControl
{
    public ModulSettingsView()
    {
        // Named child controls exist only after this call.
        InitializeComponent();
    }
}
