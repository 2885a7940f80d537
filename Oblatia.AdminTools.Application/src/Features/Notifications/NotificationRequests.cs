using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Notifications;

namespace Oblatia.AdminTools.Application.Features.Notifications;

/// <summary>The notifications to show, oldest first.</summary>
public record GetNotificationsRequest : IRequest<List<Notification>>;

/// <summary>The notification was read: it is no longer shown nor kept.</summary>
public record DeleteNotificationRequest(Notification Notification) : IRequest;
