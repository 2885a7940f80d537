using System.Collections.ObjectModel;
using Avalonia.Threading;
using CommunityToolkit.Mvvm.Input;
using Oblatia.AdminTools.Application.Features.Notifications;
using Oblatia.AdminTools.Core.Events;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Notifications;

namespace AdminTools.ViewModels;

/// <summary>
/// A notification as the list shows it: when it came, its title and text, and where from.
/// </summary>
public record NotificationItem(Notification Notification)
{
    public string Text => TextOf(Notification.Content?.Title) ?? Notification.Type.Name ?? Notification.Type.Symbol;
    public string? Body => TextOf(Notification.Content?.Body?.Content as NotificationTextContentElement);
    public string Source => Notification.SourceId ?? "";
    public string Received => Notification.ReceivedAt.ToString("g");

    private string? TextOf(NotificationTextContentElement? element)
        => element?.Text ?? (element?.TextKey is { } key ? Notification.Type.Localizer?[key] : null);
}

/// <summary>
/// The notifications of the core, newest first, listed again whenever one comes; marking one read
/// removes it.
/// </summary>
public partial class NotificationsViewModel(IAdminToolsCore core)
{
    public ObservableCollection<NotificationItem> Items { get; } = [];

    public async Task Load()
    {
        core.EventBus.Subscribe<NewNotificationEvent>((_, _) => Dispatcher.UIThread.Post(async () => await Refresh()));
        await Refresh();
    }

    /// <summary>
    /// Stored notifications come back when their type is registered again (e.g. by a plugin that
    /// loads later), so the list is taken from the core each time.
    /// </summary>
    public async Task Refresh()
    {
        var list = await core.Send<GetNotificationsRequest, List<Notification>>(new GetNotificationsRequest());
        Items.Clear();
        foreach (var n in Enumerable.Reverse(list))
            Items.Add(new NotificationItem(n));
    }

    [RelayCommand]
    private async Task MarkRead(NotificationItem item)
    {
        await core.Send(new DeleteNotificationRequest(item.Notification));
        Items.Remove(item);
    }
}
