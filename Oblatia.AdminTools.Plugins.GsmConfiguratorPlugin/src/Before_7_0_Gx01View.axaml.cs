/*
 * Avalonia user control whose constructor loads its layout from the matching markup.
 */
using System.CodeDom.Compiler;
using Avalonia.Controls;
using System.Diagnostics.CodeAnalysis;
using Avalonia.Markup.Xaml;
using Avalonia.Platform.Storage;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Shared.i18n;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.TcpUdpUpdater;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;

public partial class Before_7_0_Gx01View : UserControl
{
    public Before_7_0_Gx01View()
    {
        // Builds the controls declared in markup, so named controls exist only after this call
        // returns.
        InitializeComponent();
    }
}
