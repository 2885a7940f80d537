/*
 * Avalonia user control whose constructor only calls InitializeComponent to build its layout.
 */
namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin
{
    public partial class CrcToSmsView : global::Avalonia.Controls.UserControl
    {
        public CrcToSmsView()
        {
            InitializeComponent();
        }
    }
}
