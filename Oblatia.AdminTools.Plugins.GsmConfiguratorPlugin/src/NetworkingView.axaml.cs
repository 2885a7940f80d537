/*
 * Avalonia user control whose constructor loads its layout from the paired markup.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;

public partial class NetworkingView : UserControl
{
    public NetworkingView()
    {
        InitializeComponent();
    }
}
