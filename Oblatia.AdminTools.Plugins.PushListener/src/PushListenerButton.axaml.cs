/*
 * Avalonia control that loads its markup and binds it to a view model built from the given shell
 * and runtime.
 */
using Avalonia.Controls;
using Oblatia.AdminTools.PluginSDK.Abstractions;
using Oblatia.AdminTools.Plugins.PushListener.ViewModels;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Plugins.PushListener;

public partial class PushListenerButton : UserControl
{
    public PushListenerButton(IShell shell, Runtime runtime)
    {
        InitializeComponent();
        // Each button instance builds its own view model.
        DataContext = new PushListenerServerControlViewModel(shell, runtime);
    }
}
