/*
 * Avalonia user control code-behind whose visual content is defined in its paired XAML markup.
 */
using Avalonia.Controls;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin
{
    public partial class BackupConnectionsView : UserControl
    {
        public BackupConnectionsView()
        {
            // Loads the XAML content; named child controls are unavailable until this runs.
            InitializeComponent();
        }
    }
}
