using Oblatia.AdminTools.Core.Models;

namespace Oblatia.AdminTools.Core.Abstractions;

/// <summary>
/// Loads the notification with its type and publisher.
/// </summary>
public interface INotificationRecordSpecification : ISpecification<NotificationRecord>;
