namespace Oblatia.AdminTools.Libs.CE805M.Exceptions;

/// <summary>
/// A page exchange failed; a fatal one (the session or channel is lost) ends the whole exchange.
/// </summary>
public class UspdException(bool isFatal, string message, Exception? innerException = null) : Exception(message, innerException)
{
    public bool IsFatal { get; } = isFatal;
}
