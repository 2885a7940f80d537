using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Application.Features.Channels;

/// <summary>
/// Opens and closes the channels of the net.
/// </summary>
public interface IAtNetChannelService
{
    Task OpenChannel(AtNetCommChannel channel, CancellationToken cancellationToken = default);
    Task CloseChannel(AtNetCommChannel channel, CancellationToken cancellationToken = default);
}
