namespace Oblatia.Hes.DALNOVO.Network.Features;

public interface IConnectionLifetimeFeature : IConnectionFeature
{
    /// <summary>
    /// Settable, so any holder of this feature can change the connection state.
    /// </summary>
    ConnectionState State { get; set; }

    /// <summary>
    /// Время открытия соединения
    /// </summary>
    DateTimeOffset Started { get; }

    /// <summary>
    /// Время когда пришел последний пакет
    /// </summary>
    DateTimeOffset LastReceivedPacket { get; }

    /// <summary>
    /// Время последней успешной отправки пакета
    /// </summary>
    DateTimeOffset LastSentPacket { get; }
}
