using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Oblatia.AdminTools.PluginSDK.Abstractions
{
    /// <summary>
    /// A plugin as the plugin manager loads and drives it: initialized once, enabled or disabled by
    /// the user, told the culture, destroyed on unload. The plugin itself reports whether it is enabled.
    /// </summary>
    public abstract class PluginBase : ObservableObject
    {
        private bool _isEnabled;

        public abstract string Symbol { get; }

        public abstract string Name { get; }

        public bool IsEnabled
        {
            get => _isEnabled;
            protected set => SetProperty(ref _isEnabled, value);
        }

        public abstract void Initialize();

        public abstract void Enable();

        public abstract void Disable();

        public abstract void Destroy();

        public abstract void SetCultureInfo(CultureInfo culture);
    }
}
