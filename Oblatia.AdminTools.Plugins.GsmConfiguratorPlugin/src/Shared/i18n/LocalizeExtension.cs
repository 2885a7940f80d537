using System.ComponentModel;
using Avalonia.Data;
using Avalonia.Markup.Xaml;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Shared.i18n
{
    /// <summary>
    /// {i18n:Localize Key}: a binding to the plugin's text for Key in the current culture; the texts
    /// follow a culture change.
    /// </summary>
    public class LocalizeExtension : MarkupExtension
    {
        public LocalizeExtension()
        {
        }

        public LocalizeExtension(string key)
        {
            Key = key;
        }

        public string Key { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider) =>
            new Binding($"[{Key}]") { Source = Localizer.Instance, Mode = BindingMode.OneWay };
    }

    /// <summary>The texts LocalizeExtension binds to.</summary>
    public class Localizer : INotifyPropertyChanged
    {
        public static Localizer Instance { get; } = new();

        public string this[string key] => Main.GetString(key, ResourceSource.UsbGsmTools);

        public event PropertyChangedEventHandler PropertyChanged;

        public void Refresh() => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
    }
}
