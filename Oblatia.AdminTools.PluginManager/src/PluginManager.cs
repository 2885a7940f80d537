/*
 * Loads plugins from a directory, initializes them, and tracks them in an observable collection.
 * Each plugin's enabled state is restored from and saved to the "PluginManager" store under the
 * key "Status_" plus its Symbol. Culture is pushed to plugins at load time, on enable, and
 * whenever a CultureChangedEvent arrives on the shell's event bus.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using Oblatia.AdminTools.Core.Events;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.PluginSDK;
using Oblatia.AdminTools.PluginSDK.Abstractions;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Loader;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.DependencyInjection;

namespace Oblatia.AdminTools.PluginManager;

public class PluginManager : ObservableObject, IPluginManager
{
    private readonly ILogger<PluginManager> _logger;

    private readonly ObservableCollection<PluginBase> _plugins;
    private readonly Runtime _runtime;
    private readonly IServiceProvider _serviceProvider;
    private readonly IShell _shell;

    public PluginManager(IServiceProvider serviceProvider, IShell shell, ILogger<PluginManager> logger,
        Runtime runtime)
    {
        _serviceProvider = serviceProvider;
        _shell = shell;
        _logger = logger;
        _runtime = runtime;

        _plugins = new ObservableCollection<PluginBase>();
        Plugins = new ReadOnlyObservableCollection<PluginBase>(_plugins);
        // The subscription lives as long as this instance, so culture changes reach every plugin
        // loaded afterwards.
        _shell.Core.EventBus.Subscribe<CultureChangedEvent>(OnCultureChanged);
    }

    public ReadOnlyObservableCollection<PluginBase> Plugins { get; }

    public void LoadPlugins(string pluginRootDirectory)
    {
        // A missing directory throws, but a failure inside the loader does not.
        if (!new DirectoryInfo(pluginRootDirectory).Exists)
            throw new ArgumentException("Directory not exists");

        // If LoadDrivers throws, this empty dictionary is kept, so no new plugins are added, but
        // the status restore below still runs over plugins that are already loaded.
        var plugins = new Dictionary<string, PluginBase>();
        try
        {
            plugins = LibraryLoader.LoadDrivers<PluginBase>(
                pluginRootDirectory, _runtime, _serviceProvider, false);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error during loading plugins. Error: {@ex}", ex);
        }

        if (plugins.Any())
        {
            _logger.LogDebug("Try to initialize plugins. Total loaded {@total}", plugins.Count);
            foreach (var (name, plugin) in plugins)
            {
                // Each plugin is initialized and given the current culture before it becomes
                // visible in Plugins.
                plugin.Initialize();
                SetPluginCulture(plugin, _shell.Core.RootState.CultureInfo);
                _plugins.Add(plugin);
            }
        }

        var store = _shell.Core.GetStore("PluginManager");

        // Loops over every tracked plugin, not only the newly loaded ones, so earlier plugins are
        // re-enabled or re-disabled too.
        foreach (var plugin in _plugins)
        {
            var pluginStatus = store.Load($"Status_{plugin.Symbol}");
            // A missing or unparseable value, for example "yes", falls through to the else branch,
            // so plugins default to disabled.
            if (pluginStatus is not null && bool.TryParse(pluginStatus, out var status))
            {
                if (status)
                    EnablePlugin(plugin);
                else
                    DisablePlugin(plugin);
            }
            else
            {
                DisablePlugin(plugin);
            }
        }

        SetPluginsCulture(_shell.Core.RootState.CultureInfo);
    }

    public void UnloadPlugin(PluginBase plugin)
    {
        // Removing a plugin that is not tracked throws before Destroy is called.
        if (!_plugins.Remove(plugin))
            throw new Exception();
        plugin.Destroy();
    }

    public void EnablePlugin(PluginBase plugin)
    {
        var store = _shell.Core.GetStore("PluginManager");

        var currentCulture = _shell.Core.RootState.CultureInfo;
        // Sets the culture before Enable, so the plugin starts with current strings.
        SetPluginCulture(plugin, currentCulture);

        plugin.Enable();

        // Saves IsEnabled after the call rather than assuming true, so an Enable that leaves the
        // plugin disabled is stored as "False".
        store.Save($"Status_{plugin.Symbol}", plugin.IsEnabled.ToString());
    }

    public void DisablePlugin(PluginBase plugin)
    {
        var store = _shell.Core.GetStore("PluginManager");
        plugin.Disable();
        store.Save($"Status_{plugin.Symbol}", plugin.IsEnabled.ToString());
    }

    private void OnCultureChanged(object sender, CultureChangedEvent e)
    {
        SetPluginsCulture(e.Culture);
    }

    public void SetPluginsCulture(CultureInfo culture)
    {
        foreach (var plugin in _plugins)
        {
            SetPluginCulture(plugin, culture);
        }
    }

    /// <summary>
    /// Exceptions are logged and swallowed, so one faulty plugin does not stop the others from
    /// receiving the culture.
    /// </summary>
    private void SetPluginCulture(PluginBase plugin, CultureInfo culture)
    {
        try
        {
            plugin.SetCultureInfo(culture);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Error during set culture for plugin:{pluginName}; Error: {error}", plugin.Name, ex);
        }
    }
}
