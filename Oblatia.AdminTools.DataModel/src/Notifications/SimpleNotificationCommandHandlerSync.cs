/*
 * Adapts a plain Action into a NotificationCommandHandlerSync that forwards the parameter array.
 */
namespace Oblatia.AdminTools.DataModel.Notifications;

public class SimpleNotificationCommandHandlerSync : NotificationCommandHandlerSync
{
    Action<object[]> _handler;

    public SimpleNotificationCommandHandlerSync(Action<object[]> handler)
    {
        _handler = handler;
    }

    /// <summary>
    /// The cast is explicit and gives the same result as the constructor.
    /// </summary>
    public static explicit operator SimpleNotificationCommandHandlerSync (Action<object[]> handler)
    {
        return new SimpleNotificationCommandHandlerSync(handler);
    }

    public override void Invoke(object[] parameters)
    {
        // A null handler throws here rather than when the object is constructed.
        _handler(parameters);
    }
}
