using Avalonia.Controls;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin
{
    public partial class LoaderView : UserControl
    {
        /// <summary>
        /// Registered as a styled property so markup, styles and bindings can set the header; it
        /// defaults to an empty string.
        /// </summary>
        public static readonly Avalonia.StyledProperty<string> ViewHeaderProperty = Avalonia.AvaloniaProperty.Register<global::Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.LoaderView, string>("ViewHeader", "");

        public string ViewHeader
        {
            get
            {
                return base.GetValue(ViewHeaderProperty);
            }
            set
            {
                base.SetValue(ViewHeaderProperty, value);
            }
        }

        /// <summary>
        /// Loads the view's markup before the control is shown.
        /// </summary>
        public LoaderView()
        {
            InitializeComponent(true);
        }
    }
}
