using Oblatia.AdminTools.Application.Shared.Entities;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Application.Shared.Proxies.Channels;

/// <summary>
/// Hands out the channel that the net channel holds (opened by the session) instead of making a new
/// one from the settings.
/// </summary>
internal sealed class CachedChannelFactoryProxy(ApplicationLevelAtNetCommChanel channel) : IChannelFactory
{
    public Channel CreateChannel(Dictionary<string, string> commChannelSettings) =>
        channel.Channel ?? throw new InvalidOperationException("The net channel holds no channel");

    public string CreateIdentifier(Dictionary<string, string> commChannelSettings) => channel.Id.ToString();
}
