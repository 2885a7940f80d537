/*
 * Avalonia user control whose constructor builds its UI from the paired XAML markup.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin
{
    public partial class CellTypeView : UserControl
    {
        public CellTypeView() => InitializeComponent();
    }
}
