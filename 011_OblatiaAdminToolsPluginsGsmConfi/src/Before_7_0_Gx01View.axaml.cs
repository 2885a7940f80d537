using System.CodeDom.Compiler;
using Avalonia.Controls;
using System.Diagnostics.CodeAnalysis;
using Avalonia.Markup.Xaml;
using Avalonia.Platform.Storage;
using Oblatia.AdminTools.Application.Helpers.Message;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Shared.i18n;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.TcpUdpUpdater;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.TcpUdpUpdater.Command;
using GsmModel;
using GsmModel.GsmModel;
using ExtensionMethods = Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Gx01Plugin.ExpertMode.Gx01ViewService.ExtensionMethods;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;

public class Before_7_0_Gx01View : UserControl
{
    public Before_7_0_Gx01View()
    {
        InitializeComponent();
    }

    [GeneratedCode("Avalonia.Generators.NameGenerator.InitializeComponentCodeGenerator", "11.3.12.0")]
    [ExcludeFromCodeCoverage]
    public void InitializeComponent(bool loadXaml = true)
    {
        if (loadXaml) AvaloniaXamlLoader.Load(this);
    }
}
