namespace Oblatia.Hes.Exchanger.Core.Abstractions;

public interface IChannelFactory
{
    Channel CreateChannel(Dictionary<string, string> commChannelSettings);

    /// <summary>
    /// Text naming the line the settings point at, so two settings sets for one line compare equal.
    /// </summary>
    string CreateIdentifier(Dictionary<string, string> commChannelSettings);
}
