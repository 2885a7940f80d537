/*
 * Keeps the list of net channels in step with the channel store and drives the selected channel
 * through commands. Load fills Channels from the store, follows its Added and Deleted events and
 * picks the first library when none is chosen. Add asks the core for a channel from that library,
 * Save stores the selected one, and Open and Close hand it to the core, then report its connection
 * state on the status bar. Every command runs through Try, so a failure goes to the exception
 * handler.
 */
using System.Collections.ObjectModel;
using AdminTools.Common;
using AdminTools.Common.Shell;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Oblatia.AdminTools.Application.Features.Channels;
using Oblatia.AdminTools.Application.Features.Devices.Net;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.PluginShell;

namespace AdminTools.ViewModels;

/// <summary>
/// The channels of the net: added from a channel library, their settings edited and stored, opened
/// and closed through the core; the channel's connection state shows the outcome.
/// </summary>
public partial class ChannelsViewModel(IAdminToolsCore core, AtNetCommChannelStore store, IAdminToolsLibraryStore libraries,
    IExceptionHandler errors, IStatusBarAccessor statusBar) : ObservableObject
{
    public ObservableCollection<AtNetCommChannel> Channels { get; } = [];

    /// <summary>
    /// The channel libraries, named in the current language.
    /// </summary>
    public List<LibraryChoice> Libraries => libraries.Channels.Select(x => new LibraryChoice(x.Key, x.Value.Name)).OrderBy(x => x.Name).ToList();

    /// <summary>
    /// The library Add creates a channel from; while it is null, Add does nothing.
    /// </summary>
    [ObservableProperty]
    private LibraryChoice? _newLibrary;

    /// <summary>
    /// A new selection also raises the change of Pages, so the settings pages shown follow it.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(Pages))]
    private AtNetCommChannel? _selected;

    public IEnumerable<SettingsPage> Pages => Selected?.Data?.SettingsPages ?? [];

    public void Load()
    {
        Channels.Clear();
        foreach (var channel in store.Values) Channels.Add(channel);
        // A channel added later, here or by the device form, is listed as the store takes it.
        store.Added += channel => Avalonia.Threading.Dispatcher.UIThread.Post(() => { if (!Channels.Contains(channel)) Channels.Add(channel); });
        store.Deleted += channel => Avalonia.Threading.Dispatcher.UIThread.Post(() => Channels.Remove(channel));
        NewLibrary ??= Libraries.FirstOrDefault();
    }

    [RelayCommand]
    public async Task Add()
    {
        if (NewLibrary is not { } library) return;
        await Try(async () =>
        {
            var channel = await core.Send<AddNetChannelRequest, AtNetCommChannel>(new AddNetChannelRequest(library.Symbol));
            // The store's Added handler is posted to the UI thread and may list the channel later
            // or earlier, so both places check Contains to avoid a duplicate.
            if (!Channels.Contains(channel)) Channels.Add(channel);
            Selected = channel;
        });
    }

    [RelayCommand]
    public async Task Save()
    {
        if (Selected is { } channel)
            await Try(async () => { await store.Save(channel); statusBar.SetMessage($"{channel.Caption}: {Strings.Saved}", MessageType.Information); });
    }

    [RelayCommand]
    public async Task Open()
    {
        if (Selected is not { } channel) return;
        // Clearing the message resets its type, so only an error raised by this open can hold back
        // the state message below.
        statusBar.SetMessage("", MessageType.Information);
        await Try(() => core.OpenChannel(channel));
        // An empty call at Background priority lets UI-thread work queued at higher priority, such
        // as an error message posted while opening, run before the state is checked.
        await Avalonia.Threading.Dispatcher.UIThread.InvokeAsync(() => { }, Avalonia.Threading.DispatcherPriority.Background);
        // The channel's own error, shown while it opened, stays in place of the state.
        if (channel.ConnectionState == ConnectionStates.Connected || statusBar is not StatusBarAccessor { MessageType: MessageType.Error })
            statusBar.SetMessage($"{channel.Caption}: {ConnectionText(channel.ConnectionState)}",
                channel.ConnectionState == ConnectionStates.Connected ? MessageType.Information : MessageType.Warning);
    }

    [RelayCommand]
    public async Task Close()
    {
        if (Selected is not { } channel) return;
        await Try(() => core.CloseChannel(channel));
        statusBar.SetMessage($"{channel.Caption}: {ConnectionText(channel.ConnectionState)}", MessageType.Information);
    }

    /// <summary>
    /// Any state other than Connected reads as disconnected.
    /// </summary>
    public static string ConnectionText(ConnectionStates state) => state == ConnectionStates.Connected ? Strings.Connected : Strings.Disconnected;

    /// <summary>
    /// The exception is not rethrown, so the caller goes on: Open and Close still report the
    /// channel's state after a failure.
    /// </summary>
    private async Task Try(Func<Task> action)
    {
        try { await action(); }
        catch (Exception ex) { errors.HandleException(ex); }
    }
}
