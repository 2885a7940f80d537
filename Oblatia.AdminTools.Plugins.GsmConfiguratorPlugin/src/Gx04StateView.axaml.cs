/*
 * Avalonia user control that builds its content from its paired markup when it is constructed.
 */
using Avalonia.Controls;
namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;
public partial class Gx04StateView : UserControl
{
    public Gx04StateView()
    {
        InitializeComponent();
    }

}
