using Oblatia.AdminTools.Core.Models;

namespace Oblatia.AdminTools.Core.Abstractions;

/// <summary>
/// Loads the notification type with its publisher.
/// </summary>
public interface INotificationTypeRecordSpecification : ISpecification<NotificationTypeRecord>;
