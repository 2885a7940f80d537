/*
 * Avalonia user control whose constructor loads its paired XAML layout via InitializeComponent.
 */
using Avalonia.Controls;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin
{
    public partial class ReserveApnsView : UserControl
    {
        public ReserveApnsView()
        {
            InitializeComponent();
        }
    }
}
