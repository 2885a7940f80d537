using Oblatia.AdminTools.Application.Shared;
using Oblatia.AdminTools.Application.Shared.Entities;
using Oblatia.AdminTools.DataModel;
using Microsoft.Extensions.Logging;

namespace Oblatia.AdminTools.Application.Features.Channels;

/// <summary>
/// Connects and disconnects a channel off the caller's thread; the outcome is logged and stays
/// visible in the channel's ConnectionState.
/// </summary>
public sealed class AtNetChannelService(ILogger<AtNetChannelService> logger, ILocalizedStringsProvider strings) : IAtNetChannelService
{
    public async Task OpenChannel(AtNetCommChannel channel, CancellationToken cancellationToken = default)
    {
        // A setting that fails its check is told, as Save tells it (the channel would only stay closed).
        if (channel is ApplicationLevelAtNetCommChanel stored) AtLibrarySettingsWrapper.ThrowIfInvalid(stored.SettingsWrapper);
        var result = await Task.Run(() => channel.Connect(cancellationToken), cancellationToken);
        if (result.ResultCode == ResultCode.Ok && channel.ConnectionState == ConnectionStates.Connected)
            logger.LogInformation("{Message}: {Channel}", strings["CHANNEL_CONNECTION_MESSAGE_SUCCESS"], channel.Caption);
        else
            logger.LogWarning("{Message}: {Channel} {Error}", strings["CHANNEL_CONNECTION_MESSAGE_ERROR"], channel.Caption, result.ErrorDescription);
    }

    public async Task CloseChannel(AtNetCommChannel channel, CancellationToken cancellationToken = default)
    {
        var result = await Task.Run(channel.Disconnect, cancellationToken);
        if (result.ResultCode == ResultCode.Ok)
            logger.LogInformation("{Message}: {Channel}", strings["CHANNEL_DISCONNECTION_MESSAGE_SUCCESS"], channel.Caption);
        else
            logger.LogWarning("{Message}: {Channel} {Error}", strings["CHANNEL_DISCONNECTION_MESSAGE_ERROR"], channel.Caption, result.ErrorDescription);
    }
}
