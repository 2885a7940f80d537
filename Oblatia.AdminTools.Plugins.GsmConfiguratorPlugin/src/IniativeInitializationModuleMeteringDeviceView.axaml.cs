/*
 * Avalonia user control with no code-behind logic; its paired markup file defines the view.
 */
namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin
{
    public partial class IniativeInitializationModuleMeteringDeviceView : Avalonia.Controls.UserControl
    {
        public IniativeInitializationModuleMeteringDeviceView()
        {
            // Loads the paired markup when the control is constructed.
            InitializeComponent(true);
        }
    }
}
