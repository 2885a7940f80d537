/*
 * Avalonia user control code-behind; constructing it builds the view from its markup.
 */
using Avalonia.Controls;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin
{
    public partial class CrcSmsView : UserControl
    {
        public CrcSmsView()
        {
            InitializeComponent();
        }
    }
}
