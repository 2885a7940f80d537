/*
 * Declares the plugin's push listener view, which passes a fixed title string twice, the plugin,
 * and a PushListenerButton built from the shell and runtime to its base.
 */
using Oblatia.AdminTools.Plugins.PushListener.ViewModels;
using Oblatia.AdminTools.PluginSDK.Abstractions;

namespace Oblatia.AdminTools.Plugins.PushListener.Views
{
    public class PushListenerView : PluginViewBase
    {

        public PushListenerView(PluginBase plugin, IShell shell, Hes.Exchanger.Core.Abstractions.Runtime runtime)
            : base("Push Listener View", "Push Listener View", new PushListenerButton(shell, runtime), plugin)
        {
        }
    }
}
