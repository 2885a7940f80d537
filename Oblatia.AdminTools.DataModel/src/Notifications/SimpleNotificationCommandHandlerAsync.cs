/*
 * Adapts a plain asynchronous delegate into a NotificationCommandHandlerAsync. It forwards the
 * parameters and the cancellation token unchanged.
 */
namespace Oblatia.AdminTools.DataModel.Notifications;

public class SimpleNotificationCommandHandlerAsync : NotificationCommandHandlerAsync
{
    Func<object[], CancellationToken, Task> _handler;

    public SimpleNotificationCommandHandlerAsync(Func<object[], CancellationToken, Task> handler)
    {
        _handler = handler;
    }

    /// <summary>
    /// The cast is explicit, so a lambda must be cast on purpose. The result is the same as calling
    /// the constructor.
    /// </summary>
    public static explicit operator SimpleNotificationCommandHandlerAsync (Func<object[], CancellationToken, Task> handler)
    {
        return new SimpleNotificationCommandHandlerAsync(handler);
    }

    public override Task InvokeAsync(object[] parameters, CancellationToken cancellationToken)
    {
        // Returns the delegate's task without awaiting it. A null handler throws here, not at
        // construction.
        return _handler(parameters, cancellationToken);
    }
}
