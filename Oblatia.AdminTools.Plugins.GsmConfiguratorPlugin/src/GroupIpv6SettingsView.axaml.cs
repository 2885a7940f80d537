/*
 * Avalonia user control whose constructor only loads the layout defined in its markup.
 */
using Avalonia.Controls;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin
{
    public partial class GroupIpv6SettingsView : UserControl
    {
        public GroupIpv6SettingsView()
        {
            InitializeComponent();
        }
    }
}
