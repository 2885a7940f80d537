/*
 * Avalonia user control that builds its layout from the paired XAML markup when constructed.
 */
using Avalonia.Controls;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin
{
    public partial class AuthTypeView : UserControl
    {
        public AuthTypeView()
        {
            InitializeComponent();
        }
    }
}
