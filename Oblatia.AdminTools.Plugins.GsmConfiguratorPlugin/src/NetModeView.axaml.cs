/*
 * Avalonia user control whose constructor only loads its markup-defined layout.
 */
namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin
{
    public partial class NetModeView : Avalonia.Controls.UserControl
    {
        public NetModeView()
        {
            InitializeComponent();
        }
    }
}
