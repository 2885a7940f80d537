/*
 * Manages a set of listeners. It adds them, removes them or looks them up by endpoint, and starts
 * or stops all of them together as one awaitable operation.
 */
using System.Net;

namespace Oblatia.Hes.DALNOVO.Network.Abstractions;

public interface IListenersManager
{
    /// <summary>
    /// количество точек, по которым может быть получен трафик
    /// сервером
    /// </summary>
    int Count { get; }
    int ActiveCount { get; }

    IEnumerable<EndPoint> EndPoints { get; }

    IEnumerable<IListener> Acceptors { get; }

    IEnumerable<IListener> ActiveAcceptors { get; }


    bool IsExist(EndPoint endPoint);

    bool TryAddAcceptor(IListener acceptor);

    bool TryRemoveAcceptor(EndPoint acceptor);

    Task StartAllAcceptors();

    Task StopAllAcceptors();
    bool Contains(EndPoint ep);
}
