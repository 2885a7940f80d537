namespace Oblatia.AdminTools.DataModel.Exceptions;

/// <summary>
/// An error of the program that is shown to the user at its level. By default the session with the
/// device is closed after it; set IsCloseSessionRequired to false to go on with the exchange.
/// </summary>
public class AtException(MessageType messageType, string? message = null, Exception? innerException = null)
    : Exception(message, innerException)
{
    public MessageType MessageType { get; } = messageType;

    public bool IsCloseSessionRequired { get; init; } = true;
}
