/*
 * An event that carries a Notification, a required property that each object initializer must set.
 */
namespace Oblatia.AdminTools.Core.Events;

using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Notifications;

public class NewNotificationEvent : IAtEvent
{
    /// <summary>
    /// Уведомление
    /// </summary>
    public required Notification Notification { get; set; }
}
