/*
 * A user control exposing one bindable header string as an Avalonia styled property, so markup,
 * styles and bindings can set it.
 */
using Avalonia;
using Avalonia.Controls;


namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin
{
    public partial class BackupConnectionSettingsView : UserControl
    {
        /// <summary>
        /// Defaults to an empty string until set.
        /// </summary>
        public static readonly StyledProperty<string> ParamHeaderProperty =
            AvaloniaProperty.Register<BackupConnectionSettingsView, string>(nameof(ParamHeader), "");

        public string ParamHeader
        {
            get { return GetValue(ParamHeaderProperty); }
            set { SetValue(ParamHeaderProperty, value); }
        }

        public BackupConnectionSettingsView()
        {
            // Loads the controls declared in the paired markup.
            this.InitializeComponent();
        }
    }
}
