/*
 * Avalonia user control whose layout is defined in its XAML markup.
 */
using Avalonia.Controls;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin
{
    public partial class Gx01Tcp1View : UserControl
    {
        public Gx01Tcp1View()
        {
            // Builds the controls declared in the XAML.
            InitializeComponent();
        }
    }
}
