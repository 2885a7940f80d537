/*
 * Avalonia user control whose content is defined in markup, not code.
 */
using Avalonia.Controls;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;

public partial class RemoteConnectionView : UserControl
{
    public RemoteConnectionView()
    {
        // Loads the markup-declared controls; named controls are unavailable before this.
        InitializeComponent();
    }
}
