using Avalonia.Controls;

namespace Oblatia.AdminTools.PluginSDK.Abstractions
{
    /// <summary>
    /// A view a plugin places in a view port (bottom panel, status bar).
    /// </summary>
    public abstract class PluginViewBase
    {
        protected PluginViewBase(string name, string caption, Control view, PluginBase plugin)
        {
            Name = name;
            Caption = caption;
            View = view;
            Plugin = plugin;
        }

        public string Name { get; }

        public string Caption { get; }

        public Control View { get; }

        public PluginBase Plugin { get; }
    }
}
