using System.Collections.Specialized;
using AdminTools.Common.Overlay;
using AdminTools.Common.Shell;
using Avalonia.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Extensions.DependencyInjection;
using Oblatia.AdminTools.Core.Events;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.PluginSDK.Abstractions;
using Oblatia.AdminTools.PluginShell;

namespace AdminTools.ViewModels;

/// <summary>
/// The main window: the menu, the net, the chosen device, the jobs, scenarios and notifications, the
/// ports plugins attach to, the overlay and the status bar.
/// </summary>
public partial class MainViewModel : ObservableObject
{
    public MainViewModel(IServiceProvider services)
    {
        Services = services;
        Core = services.GetRequiredService<IAdminToolsCore>();
        OverlayManager = services.GetRequiredService<OverlayManager>();
        StatusBar = services.GetRequiredService<StatusBarAccessor>();
        TopMenu = services.GetRequiredService<TopMenuViewModel>();
        Ports = services.GetRequiredService<IShellPorts>();
        Net = ActivatorUtilities.CreateInstance<NetTreeViewModel>(services);
        Jobs = ActivatorUtilities.CreateInstance<JobsViewModel>(services);
        Scenarios = ActivatorUtilities.CreateInstance<ScenariosViewModel>(services);
        Notifications = ActivatorUtilities.CreateInstance<NotificationsViewModel>(services);
        Channels = ActivatorUtilities.CreateInstance<ChannelsViewModel>(services);
        Scenarios.DeviceProvider = () => Net.SelectedDevice;
        // A new job's messages take the status bar: an error shown before no longer holds it.
        ((INotifyCollectionChanged)Core.Jobs).CollectionChanged += (_, e) =>
        {
            if (e.Action == NotifyCollectionChangedAction.Add) StatusBar.SetMessage("", MessageType.Information);
        };
        Net.PropertyChanged += (_, e) =>
        {
            if (e.PropertyName == nameof(NetTreeViewModel.SelectedDevice))
                Device = Net.SelectedDevice is { } d ? new DeviceViewModel(d, Core, services.GetRequiredService<IExceptionHandler>(), OverlayManager) : null;
        };
    }

    public IServiceProvider Services { get; }
    public IAdminToolsCore Core { get; }
    public OverlayManager OverlayManager { get; }
    public StatusBarAccessor StatusBar { get; }
    public TopMenuViewModel TopMenu { get; }
    public IShellPorts Ports { get; }
    public NetTreeViewModel Net { get; }
    public JobsViewModel Jobs { get; }
    public ScenariosViewModel Scenarios { get; }
    public NotificationsViewModel Notifications { get; }
    public ChannelsViewModel Channels { get; }

    [ObservableProperty]
    private DeviceViewModel? _device;

    /// <summary>
    /// Raised on the UI thread after the language changed, so the window rebuilds its texts.
    /// </summary>
    public event Action? CultureChanged;

    public async Task Load()
    {
        Core.EventBus.Subscribe<CultureChangedEvent>((_, _) => Dispatcher.UIThread.Post(() => CultureChanged?.Invoke()));
        await Net.Load();
        await Scenarios.Load();
        await Notifications.Load();
        Channels.Load();
    }

    public Task SaveState() => Core.ApplicationStateSave();

    /// <summary>
    /// Runs a plugin's command on its context (a tree node, a net object or device, or nothing).
    /// </summary>
    public async Task RunPluginCommand(IPluginCommandDescription command, object? context)
    {
        try { await command.InvokeAsync(context); }
        catch (Exception ex) { Services.GetRequiredService<IExceptionHandler>().HandleException(ex); }
    }
}
