using System.Text.Json;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.Core.Events;
using Oblatia.AdminTools.Core.Models;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Notifications;

namespace Oblatia.AdminTools.Application.Features.Notifications;

/// <summary>
/// Registers notification publishers and their types, takes published notifications (announcing
/// each with NewNotificationEvent) and lists them. Notifications that need long-term storage are
/// stored until read; when their type is registered again (at a later start) they are shown again.
/// </summary>
public sealed class NotificationsService(IAdminToolsStorageFactory storageFactory, ICoreClient coreClient, IAdminToolsEventBus eventBus) :
    IHandler<NotificationPublisherRegistrationRequest, NotificationPublisherRegistrationResponse>,
    IHandler<NotificationTypeRegistrationRequest, NotificationTypeRegistrationResponse>,
    IHandler<NotificationPushRequest>,
    IHandler<GetNotificationsRequest, List<Notification>>,
    IHandler<DeleteNotificationRequest>
{
    /// <summary>
    /// Every access to this list locks on the list itself.
    /// </summary>
    private readonly List<Notification> _notifications = [];

    /// <summary>
    /// The JSON kept in each stored record. Text repeats the title text and serves as the title
    /// when Title is null.
    /// </summary>
    private record StoredContent(string PublisherSymbol, string TypeSymbol, string? Text, NotificationTitle? Title = null, NotificationBody? Body = null);

    public async Task<NotificationPublisherRegistrationResponse> Handle(NotificationPublisherRegistrationRequest request, CancellationToken cancellationToken)
    {
        try
        {
            using var storage = storageFactory.CreateAdminToolsStorage();
            // Only one publisher record is kept per symbol. Registering the same symbol again adds
            // nothing.
            if (!storage.NotificationTypePublishers.Values.Any(x => x.Symbol == request.Symbol))
            {
                storage.NotificationTypePublishers.Add(new NotificationsPublisherRecord { Id = Guid.NewGuid(), Symbol = request.Symbol });
                await storage.SaveChangesAsync(cancellationToken);
            }
            return new(new NotificationPublisher(request.Symbol, coreClient, request.Localizer, request.CommandsRegistry));
        }
        catch (Exception ex)
        {
            // Failures come back inside the response rather than as exceptions.
            return new(ex);
        }
    }

    public async Task<NotificationTypeRegistrationResponse> Handle(NotificationTypeRegistrationRequest request, CancellationToken cancellationToken)
    {
        try
        {
            var type = new NotificationType(request.Symbol, request.Level, request.Publisher);
            using var storage = storageFactory.CreateAdminToolsStorage();
            var typeRecord = await FindOrAddType(storage, type, cancellationToken);
            // Restores the stored unread notifications of this type, oldest first.
            foreach (var record in storage.Notifications.Values.Where(x => x.TypeId == typeRecord.Id && !x.IsReaded).OrderBy(x => x.ReceivedAt).ToList())
            {
                // A null Serialized parses as "null", giving null content and a title with no
                // text.
                var content = JsonSerializer.Deserialize<StoredContent>(record.Serialized ?? "null");
                lock (_notifications)
                {
                    // Ids already in memory are skipped, so registering a type twice adds no
                    // duplicates.
                    if (_notifications.Any(x => Equals(x.Id, record.Id))) continue;
                    _notifications.Add(new Notification
                    {
                        Id = record.Id,
                        Type = type,
                        SourceType = record.SourceType,
                        SourceId = record.SourceId,
                        ReceivedAt = record.ReceivedAt,
                        ExpiredAt = record.ExpiredAt,
                        RequiredLongTermStorage = true,
                        Content = new NotificationContent { Title = content?.Title ?? new NotificationTitle { Text = content?.Text }, Body = content?.Body },
                    });
                }
            }
            return new(type);
        }
        catch (Exception ex)
        {
            return new(ex);
        }
    }

    public async Task Handle(NotificationPushRequest request, CancellationToken cancellationToken)
    {
        var notification = request.Notification;
        // Only long-term notifications are stored. All others live in memory and are gone after a
        // restart.
        if (notification.RequiredLongTermStorage)
        {
            using var storage = storageFactory.CreateAdminToolsStorage();
            var record = new NotificationRecord
            {
                LongTermStorage = true,
                ReceivedAt = notification.ReceivedAt,
                ExpiredAt = notification.ExpiredAt,
                SourceType = notification.SourceType,
                SourceId = notification.SourceId,
                Serialized = JsonSerializer.Serialize(new StoredContent(notification.Type.Publisher.Symbol, notification.Type.Symbol, notification.Content?.Title?.Text, notification.Content?.Title, notification.Content?.Body)),
                Type = await FindOrAddType(storage, notification.Type, cancellationToken),
            };
            storage.Notifications.Add(record);
            await storage.SaveChangesAsync(cancellationToken);
            // The Id is read after the save, so a later delete can find the stored record.
            notification.Id = record.Id;
        }
        // Added before the event, so handlers that list notifications already see it.
        lock (_notifications) _notifications.Add(notification);
        eventBus.Emit(this, new NewNotificationEvent { Notification = notification });
    }

    public Task<List<Notification>> Handle(GetNotificationsRequest request, CancellationToken cancellationToken)
    {
        lock (_notifications)
            return Task.FromResult(_notifications.ToList());
    }

    public async Task Handle(DeleteNotificationRequest request, CancellationToken cancellationToken)
    {
        // The notification leaves memory even when the storage delete below fails.
        lock (_notifications) _notifications.Remove(request.Notification);
        // Only notifications with an int Id have a stored record.
        if (request.Notification.Id is int id)
        {
            using var storage = storageFactory.CreateAdminToolsStorage();
            var record = storage.Notifications.Values.FirstOrDefault(x => x.Id == id);
            if (record != null)
            {
                storage.Notifications.Delete(record);
                await storage.SaveChangesAsync(cancellationToken);
            }
        }
        eventBus.Emit(this, new NotificationDeleteEvent());
    }

    private static async Task<NotificationTypeRecord> FindOrAddType(IAdminToolsStorage storage, NotificationType type, CancellationToken cancellationToken)
    {
        var publisher = storage.NotificationTypePublishers.Values.FirstOrDefault(x => x.Symbol == type.Publisher.Symbol);
        // A publisher that was never registered is added here too.
        if (publisher is null)
        {
            publisher = new NotificationsPublisherRecord { Id = Guid.NewGuid(), Symbol = type.Publisher.Symbol };
            storage.NotificationTypePublishers.Add(publisher);
        }
        var record = storage.NotificationTypes.Values.FirstOrDefault(x => x.PublisherId == publisher.Id && x.Symbol == type.Symbol);
        // A new publisher never has a type yet, so this branch's save also stores the publisher.
        if (record is null)
        {
            record = new NotificationTypeRecord { Id = Guid.NewGuid(), Symbol = type.Symbol, Publisher = publisher };
            storage.NotificationTypes.Add(record);
            await storage.SaveChangesAsync(cancellationToken);
        }
        return record;
    }
}
