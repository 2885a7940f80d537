namespace Oblatia.Hes.Exchanger.Core.Abstractions;

public abstract class ProtocolFactory
{
    /// <summary>
    /// Settings are the device's protocol configuration, a name-to-value dictionary.
    /// </summary>
    public abstract Protocol CreateProtocol(Dictionary<string, string> settings);
}
