using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using AdminTools.Common;
using AdminTools.ViewModels;
using CommunityToolkit.Mvvm.Input;
using Oblatia.AdminTools.Infrastructure;
using Oblatia.AdminTools.PluginManager;
using Oblatia.AdminTools.PluginSDK.Abstractions;
using Oblatia.AdminTools.PluginShell;

namespace AdminTools.Panels.TopMenu;

/// <summary>
/// What the main menu is made from: the utility commands plugins attach to the shell, the plugins
/// themselves, the database backup, the languages the program offers.
/// </summary>
public class TopMenuManagerConfig(IShellPorts ports, IPluginManager pluginManager, SqliteBackuper backuper, AppSettings appSettings,
    IExceptionHandler exceptionHandler)
{
    public IShellPorts Ports { get; } = ports;
    public IPluginManager PluginManager { get; } = pluginManager;
    public SqliteBackuper Backuper { get; } = backuper;
    public AppSettings AppSettings { get; } = appSettings;
    public IExceptionHandler ExceptionHandler { get; } = exceptionHandler;
}

/// <summary>
/// Keeps the menu's changing parts in step with their sources: an item per utility command (run
/// with no context) and a toggle per plugin (enables or disables it).
/// </summary>
public class TopMenuManager
{
    /// <summary>
    /// Both lists are filled now and rebuilt whenever their source changes.
    /// </summary>
    public TopMenuManager(TopMenuManagerConfig config)
    {
        Config = config;
        Sync(config.Ports.UtilityCommands.RegisteredCommands, UtilityItems, CommandItem);
        Sync(config.PluginManager.Plugins, PluginItems, PluginItem);
    }

    public TopMenuManagerConfig Config { get; }

    public ObservableCollection<MenuItemViewModel> UtilityItems { get; } = [];

    public ObservableCollection<MenuItemViewModel> PluginItems { get; } = [];

    private MenuItemViewModel CommandItem(IPluginCommandDescription command)
    {
        var item = new MenuItemViewModel
        {
            Header = command.Caption,
            Command = new AsyncRelayCommand(async () =>
            {
                // A utility command runs with no context. A failure goes to the shell's handler.
                try { await command.InvokeAsync(null); }
                catch (Exception ex) { Config.ExceptionHandler.HandleException(ex); }
            })
        };
        // Any property change refreshes the caption.
        if (command is INotifyPropertyChanged observable)
            observable.PropertyChanged += (_, _) => item.Header = command.Caption;
        return item;
    }

    private MenuItemViewModel PluginItem(PluginBase plugin)
    {
        // Declared first so the command can refer to the item. It is assigned before the command
        // can run.
        MenuItemViewModel? item = null;
        item = new MenuItemViewModel
        {
            Header = plugin.Name,
            IsChecked = plugin.IsEnabled,
            IsToggle = true,
            Command = new RelayCommand(() =>
            {
                try
                {
                    if (plugin.IsEnabled) Config.PluginManager.DisablePlugin(plugin);
                    else Config.PluginManager.EnablePlugin(plugin);
                }
                catch (Exception ex) { Config.ExceptionHandler.HandleException(ex); }
                // The check is reset from the plugin's real state even after a failure, since the
                // click may already have flipped it.
                item!.IsChecked = plugin.IsEnabled;
            })
        };
        plugin.PropertyChanged += (_, _) => item.IsChecked = plugin.IsEnabled;
        return item;
    }

    private static void Sync<T>(ReadOnlyObservableCollection<T> source, ObservableCollection<MenuItemViewModel> target, Func<T, MenuItemViewModel> create)
    {
        void Reset()
        {
            // Any change rebuilds every item, posted to the UI thread.
            target.Clear();
            foreach (var x in source) target.Add(create(x));
        }
        Reset();
        ((INotifyCollectionChanged)source).CollectionChanged += (_, _) => Avalonia.Threading.Dispatcher.UIThread.Post(Reset);
    }
}
