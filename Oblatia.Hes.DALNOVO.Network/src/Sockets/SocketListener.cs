/*
 * Listens for TCP connections on one endpoint and hands each accepted socket to a connection
 * factory. Bind must run before either accept method, which otherwise throws; Bind creates the
 * socket, binds it and starts listening, and does nothing when already bound. Unbind closes the
 * socket so Bind can run again, while Dispose closes it and makes later calls throw. Two listeners
 * are equal when their listen endpoints are equal.
 */
using System.Net;
using System.Net.Sockets;
using Oblatia.Hes.DALNOVO.Network.Abstractions;

namespace Oblatia.Hes.DALNOVO.Network.Sockets;

public sealed class SocketListener : IListener, IDisposable
{
    private readonly IPEndPoint _listenEndPoint;
    private readonly SocketConnectionFactory _socketConnectionFactory;
    private readonly bool _reuseAddress;
    private bool _disposed;

    public bool IsBound => Server is not null;
    public EndPoint ListenEndPoint => _listenEndPoint;
    public Socket? Server { get; private set; }
    /// <summary>
    /// Returns the configured endpoint, not the socket's local endpoint, so a configured port of
    /// zero still reads as zero after binding.
    /// </summary>
    public EndPoint BoundEndPoint => _listenEndPoint;
    
    public SocketListener(IPEndPoint listenEndPoint, SocketConnectionFactory socketConnectionFactory, bool reuseAddress = false)
    {
        _listenEndPoint = listenEndPoint ?? throw new ArgumentNullException(nameof(listenEndPoint));
        _socketConnectionFactory = socketConnectionFactory;
        _reuseAddress = reuseAddress;
    }

    public IConnection? AcceptConnection()
    {
        ThrowOnDisposed();
        ThrowOnNotBound();
        
        var acceptedSocket = Server!.Accept();

        if (acceptedSocket is not null)
        {
            return _socketConnectionFactory.Create(acceptedSocket);;
        }
        
        return null;
    }

    public async Task<IConnection?> AcceptConnectionAsync(CancellationToken cancellationToken = default)
    {
        ThrowOnDisposed();
        ThrowOnNotBound();
        
        // Cancellation returns null instead of throwing, so callers must treat null as no
        // connection.
        try
        {
            var acceptedSocket = await Server!.AcceptAsync(cancellationToken);

            if (acceptedSocket is not null)
            {
                return _socketConnectionFactory.Create(acceptedSocket);
            }
        }
        catch (OperationCanceledException) { }

        return null;
    }
    
    public void Bind()
    {
        ThrowOnDisposed();
        
        if(Server is not null)
            return;

        Server = AcceptorFactory(_listenEndPoint);
        Server.Bind(_listenEndPoint);
        Server.Listen();
    }

    public void Unbind()
    {
        ThrowOnDisposed();
        
        Server?.Close();
        Server?.Dispose();
        Server = null;
    }

    public void Dispose()
    {
        Server?.Close();
        Server?.Dispose();
        Server = null;
        _disposed = true;
    }
    
    public override bool Equals(object? obj)
    {
        // Objects that are not listeners fall back to the reference equality inherited from
        // object.
        if (obj is not SocketListener socketListener)
            return base.Equals(obj);
        return ListenEndPoint.Equals(socketListener.ListenEndPoint);
    }
    
    public override int GetHashCode() => HashCode.Combine(_listenEndPoint);
    
    private void ThrowOnNotBound()
    {
        if (Server is null) 
            throw new InvalidOperationException("Can't perform action. Listener not bound yet.");
    }

    public void ThrowOnDisposed()
    {
        ObjectDisposedException.ThrowIf(_disposed, typeof(SocketListener));
    }
    
    private Socket AcceptorFactory(IPEndPoint listenEndPoint)
    {
        var acceptor = new Socket(listenEndPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);

        // On the IPv6 any address the socket is put in dual mode so it also accepts IPv4 clients.
        if (listenEndPoint.Address.Equals(IPAddress.IPv6Any))
        {
            acceptor.DualMode = true;
        }
        
        // The option is written whichever way the flag is set, so false explicitly clears address
        // reuse.
        acceptor.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, _reuseAddress);
        
        return acceptor;
    }
}
