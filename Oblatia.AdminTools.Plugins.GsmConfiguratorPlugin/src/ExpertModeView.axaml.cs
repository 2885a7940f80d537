/*
 * Code-behind for an Avalonia user control whose layout is defined in its paired XAML markup.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin
{
    public partial class ExpertModeView : UserControl
    {
        public ExpertModeView()
        {
            // Builds the control tree from that markup; named child controls are unavailable until
            // this runs.
            InitializeComponent();
        }
    }
}
