namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin
{
    /// <summary>
    /// ReflectionBindings resolve by name; the DataContext must expose matching property names.
    /// </summary>
    public class IniativeInitializationModuleMeteringDeviceView : Avalonia.Controls.UserControl
    {
        public IniativeInitializationModuleMeteringDeviceView()
        {
            InitializeComponent(true);
        }

        public void InitializeComponent(bool loadXaml = true)
        {
            if (loadXaml)
            {
                Avalonia.Markup.Xaml.AvaloniaXamlLoader.Load(this);
            }
        }
    }
}
