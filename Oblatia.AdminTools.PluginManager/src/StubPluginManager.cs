/*
 * No-op IPluginManager whose methods do nothing. It can be registered when plugin support is not
 * wanted, because Hosting's TryAddSingleton then leaves it in place.
 */
using Oblatia.AdminTools.PluginSDK.Abstractions;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.PluginManager;

public class StubPluginManager : IPluginManager
{
    public void LoadPlugins(string directory)
    {

    }

    public void UnloadPlugin(PluginBase plugin)
    {

    }

    public void EnablePlugin(PluginBase plugin)
    {

    }

    public void DisablePlugin(PluginBase plugin)
    {

    }

    public void SetPluginsCulture(System.Globalization.CultureInfo culture)
    {
        
    }

    /// <summary>
    /// Always empty, since nothing ever adds to the wrapped collection.
    /// </summary>
    public ReadOnlyObservableCollection<PluginBase> Plugins { get; } = new(new ObservableCollection<PluginBase>());
}
