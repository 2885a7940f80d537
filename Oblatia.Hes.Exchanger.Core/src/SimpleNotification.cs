namespace Oblatia.Hes.Exchanger.Core;

/// <summary>
/// A message for the user raised through <see cref="Abstractions.Runtime.Notify"/>. The text is
/// produced on demand, so it follows the culture current when it is shown.
/// </summary>
public class SimpleNotification(Func<string> message, CeLogLevel level)
{
    public string Message => message();

    public CeLogLevel Level { get; } = level;
}
