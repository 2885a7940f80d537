/*
 * Defines what a plugin manager offers: an observable read-only list of loaded plugins, plus
 * loading, unloading, enabling, disabling and culture propagation.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using Oblatia.AdminTools.PluginSDK.Abstractions;

namespace Oblatia.AdminTools.PluginManager;

public interface IPluginManager
{
    /// <summary>
    /// Read-only view, so callers can watch changes but only the manager can add or remove plugins.
    /// </summary>
    ReadOnlyObservableCollection<PluginBase> Plugins { get; }

    void LoadPlugins(string directory);

    void UnloadPlugin(PluginBase plugin);

    void EnablePlugin(PluginBase plugin);

    void DisablePlugin(PluginBase plugin);

    void SetPluginsCulture(CultureInfo culture);
}
