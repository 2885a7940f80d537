/*
 * Avalonia user control that adds no behaviour beyond its markup-defined layout.
 */
using Avalonia.Controls;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin
{
    public partial class NarMonView : UserControl
    {
        public NarMonView()
        {
            InitializeComponent();
        }
    }
}
