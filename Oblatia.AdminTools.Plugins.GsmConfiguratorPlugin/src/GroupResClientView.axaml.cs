/*
 * Code-behind for an Avalonia user control whose constructor only loads its markup-defined layout.
 */
using Avalonia.Controls;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin
{
    public partial class GroupResClientView : UserControl
    {
        public GroupResClientView()
        {
            InitializeComponent();
        }
    }
}
