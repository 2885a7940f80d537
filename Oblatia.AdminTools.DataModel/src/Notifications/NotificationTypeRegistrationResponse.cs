namespace Oblatia.AdminTools.DataModel.Notifications;

/// <summary>
/// Server -> client, ответ на регистрацию типа уведомления
/// </summary>
public record NotificationTypeRegistrationResponse(bool Success, NotificationType Type, Exception Exception)
{
    public NotificationTypeRegistrationResponse(NotificationType Type) : this(true, Type, null)
    { }

    /// <summary>
    /// Failure form: Success is false, Type is null and the exception carries the cause.
    /// </summary>
    public NotificationTypeRegistrationResponse(Exception exception) : this(false, null, exception)
    { }
}
