namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin
{
    public partial class SimNumberView : Avalonia.Controls.UserControl
    {
        /// <summary>
        /// Loads the view's markup; controls declared in it exist only after this call.
        /// </summary>
        public SimNumberView()
        {
            InitializeComponent();
        }
    }
}
