using System.Net;

namespace Oblatia.Hes.DALNOVO.Network.Abstractions;

/// <summary>
/// Acceptor (bind)
/// </summary>
public interface IListener : IDisposable
{
    /// <summary>
    /// Точка, к которой привязан сервер
    /// </summary>
    EndPoint BoundEndPoint { get; }

    /// <summary>
    /// Флаг показывает, привязан ли сервер к порту
    /// </summary>
    bool IsBound { get; }

    /// <summary>
    /// Запуск слушателя ( или привязка слушателя к точке прослушивания)
    /// </summary>
    void Bind();

    /// <summary>
    /// Оставить слушать точку
    /// </summary>
    void Unbind();

    /// <summary>
    /// Принять входящие соединения. метод блокирующий
    /// </summary>
    /// <returns></returns>
    IConnection AcceptConnection();

    /// <summary>
    /// Получить подключение.
    /// </summary>
    /// <returns>null если получены всех входящие подключения (сервер остановлен)</returns>
    Task<IConnection> AcceptConnectionAsync(CancellationToken cancellationToken = default);
}
