/*
 * Avalonia user control whose constructor only loads its markup-defined layout.
 */
using Avalonia.Controls;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;

public partial class FotaHttpView : UserControl
{
    public FotaHttpView()
    {
        InitializeComponent();
    }
}
