using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;

public class KeepAliveForSocketOneView : UserControl
{
    public KeepAliveForSocketOneView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Passing false skips loading the paired .axaml markup.
    /// </summary>
    public void InitializeComponent(bool loadXaml = true)
    {
        if (loadXaml)
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
