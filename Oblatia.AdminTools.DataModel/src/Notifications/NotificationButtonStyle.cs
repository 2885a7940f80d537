/*
 * Visual styles for notification buttons, including None.
 */
namespace Oblatia.AdminTools.DataModel.Notifications;

public enum NotificationButtonStyle
{
    None,
    Link,
    Primary,
    Secondary
}
