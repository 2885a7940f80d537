/*
 * Code-behind for an Avalonia user control whose constructor loads its layout from paired markup.
 */
using Avalonia.Controls;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin
{
    public partial class ConfirmCommandsSmsView : UserControl
    {
        public ConfirmCommandsSmsView()
        {
            InitializeComponent();
        }
    }
}
