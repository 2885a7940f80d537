using System.Net;

namespace Oblatia.Hes.DALNOVO.Network.Abstractions;

/// <summary>
/// Сам сервер
/// </summary>
public interface IServer
{
    string Name { get; }
    bool IsRunning { get; }

    /// <summary>
    /// TCP and UDP endpoints are listed separately.
    /// </summary>
    IEnumerable<EndPoint> TcpEndPoints { get; }
    IEnumerable<EndPoint> UdpEndPoints { get; }

    /// <summary>
    /// Запуск сервера
    /// </summary>
    Task Start();

    /// <summary>
    /// Остановка сервера 
    /// </summary>
    Task Stop();

    /// <summary>
    /// Wait server to stop
    /// </summary>
    Task AwaitForStop(CancellationToken cancellationToken = default);

    event EventHandler Started;

    event EventHandler Stopped;

    /// <summary>
    /// The connection itself is the event argument, so a handler can read its Id, features or
    /// CompleteReason.
    /// </summary>
    event EventHandler<IConnection> Connected;

    event EventHandler<IConnection> Disconnected;
}
