/*
 * Emulates one connection per peer over a single UDP socket. Bind starts two background loops. The
 * receive loop routes each datagram to the connection registered for its sender, or creates and
 * queues a new connection for an unknown sender. The send loop drains a shared channel onto the
 * socket. Each connection writes received bytes into its pipe and, once started, reads its
 * outgoing pipe and queues the bytes for the send loop; Complete removes the connection from the
 * shared dictionary.
 */
using System.Buffers;
using System.Collections.Concurrent;
using System.IO.Pipelines;
using System.Net;
using System.Net.Sockets;
using System.Threading.Channels;
using Oblatia.Hes.DALNOVO.Network.Abstractions;
using Oblatia.Hes.DALNOVO.Network.Features;
using Oblatia.Hes.DALNOVO.Network.Pipes;

namespace Oblatia.Hes.DALNOVO.Network.Sockets;

public sealed class SocketListenerUdp : IListener, IDisposable
{
    private Socket? _udpListener;
    private CancellationTokenSource? _cancellationTokenSource;
    private record UdpSendTo(IPEndPoint RemoteEndPoint, ReadOnlyMemory<byte> Data);
    
    /// <summary>
    /// Keyed by sender endpoint after IPv4-mapped addresses are converted to IPv4, so a peer maps
    /// to one connection.
    /// </summary>
    private readonly ConcurrentDictionary<EndPoint, UdpSocketConnection> _accepted = new();
    
    private readonly Channel<UdpSocketConnection> _connectionsQueue = Channel.CreateUnbounded<UdpSocketConnection>();
    /// <summary>
    /// Every connection's outgoing datagrams pass through this one channel, so the single send loop
    /// writes them to the socket one at a time.
    /// </summary>
    private readonly Channel<UdpSendTo> _sendToChannel = Channel.CreateUnbounded<UdpSendTo>();
    
    private readonly IEnumerable<IIdleFeature> _onIdle;

    public SocketListenerUdp(IPEndPoint ipEndPoint, IEnumerable<IIdleFeature> onIdle)
    {
        BoundEndPoint = ipEndPoint;
        _onIdle = onIdle;
    }

    public EndPoint BoundEndPoint { get; }
    public bool IsBound { get; private set; } = false;
    public IConnection? AcceptConnection()
    {
        throw new NotSupportedException();
    }

    public async Task<IConnection?> AcceptConnectionAsync(CancellationToken cancellationToken = default)
    {
        // Waits until the receive loop queues a connection; cancellation surfaces as an exception
        // here, not as null.
        return await _connectionsQueue.Reader.ReadAsync(cancellationToken);
    }
    
    public void Bind()
    {
        if(IsBound)
            throw new InvalidOperationException($"Listener for {BoundEndPoint} is already bound");
        _cancellationTokenSource = new CancellationTokenSource();
        _udpListener = new Socket(SocketType.Dgram, ProtocolType.Udp);
        _udpListener.Bind(BoundEndPoint);
        // Both loops are started without being awaited and run while the token source is not
        // cancelled.
        RunReceive();
        RunSend();
        IsBound = true;
    }

    private async Task RunReceive()
    {
        ArgumentNullException.ThrowIfNull(_cancellationTokenSource);
        ArgumentNullException.ThrowIfNull(_udpListener);
        var listener = _udpListener;
        while (!_cancellationTokenSource.IsCancellationRequested)
        {
            // Every error is swallowed and the loop receives again.
            try
            {
                // Each receive uses a fresh buffer large enough for the largest possible UDP
                // datagram.
                var buffer = new byte[ushort.MaxValue];
                var receivedResult = await listener.ReceiveFromAsync(buffer, BoundEndPoint, _cancellationTokenSource.Token);
                // Only the received bytes are passed on, and the next receive waits until this
                // datagram has been delivered.
                await OnReceived(receivedResult, buffer[..receivedResult.ReceivedBytes]);
            }
            catch { }
        }
    }

    private async Task RunSend()
    {
        ArgumentNullException.ThrowIfNull(_cancellationTokenSource);
        ArgumentNullException.ThrowIfNull(_udpListener);
        var listener = _udpListener;
        while (!_cancellationTokenSource.IsCancellationRequested)
        {
            try
            {
                // A failed send drops that datagram and the loop moves on to the next.
                var packet = await _sendToChannel.Reader.ReadAsync(_cancellationTokenSource.Token);
                await listener.SendToAsync(packet.Data, packet.RemoteEndPoint, _cancellationTokenSource.Token);
            }
            catch { }
        }
    }

    /// <summary>
    /// Creates an outbound connection by passing an empty datagram through the receive path: the
    /// connection is registered and queued for AcceptConnectionAsync, and the empty data is not
    /// written to its pipe. If the endpoint already has a connection, that one is returned. The
    /// caller blocks until this finishes.
    /// </summary>
    public IConnection CreateClientConnection(IPEndPoint remoteEndPoint)
    {
        var result = new SocketReceiveFromResult()
        {
            RemoteEndPoint = remoteEndPoint,
            ReceivedBytes = 0
        };
        OnReceived(result, []).GetAwaiter().GetResult();
        return _accepted[remoteEndPoint];
    }
    
    /// <summary>
    /// One peer's connection, which also serves as its own lifetime, information and statistics
    /// feature. The listener feeds it data through OnReceive; after StartAsync, RunSend sends what
    /// the consumer writes; Complete closes it.
    /// </summary>
    public class UdpSocketConnection : IConnection, IConnectionLifetimeFeature, IConnectionInformationFeature, IConnectionStatisticAccessorFeatuer, IConnectionStatisticWriterFeature
    {
        public string Id { get; set; } = IdGenerator.GetNextId();
        public string ServiceId { get; set; } = string.Empty;

        public IDuplexPipe Transport { get; set; }
        private readonly DuplexPipePair _pipePair;
        private readonly SocketListenerUdp _udp;
        private bool _closed = false;

        public ItemStore? Items { get; }
        public IFeatureAccessor Features => _featureCollection;
        public Exception? CompleteReason { get; private set; }
        public IPEndPoint LocalEndPoint { get; }
        public IPEndPoint RemoteEndPoint { get; }

        private readonly Action<IConnection, DateTimeOffset> _onIdle = (connection, now) => { };
        private long _sendBytes = 0;
        private long _receivedBytes = 0;
        public bool IsConnected => !_closed;
        
        private PipeWriter Input => Application.Output;
        private PipeReader Output => Application.Input;
        private IDuplexPipe Application => _pipePair.Application;

        /// <summary>
        /// Complete cancels this, which stops a pending pipe write in OnReceive or a read in
        /// RunSend.
        /// </summary>
        private CancellationTokenSource _closeConnectionTokenSource = new();
        private readonly DefaultFeatureCollection  _featureCollection;

        public ConnectionState State { get; set; }
        public DateTimeOffset Started { get; private set; }
        public DateTimeOffset LastReceivedPacket { get; private set; }
        public DateTimeOffset LastSentPacket { get; private set; }
        public long SentBytes => _sendBytes;
        public long ReceivedBytes => _receivedBytes;

        public UdpSocketConnection(IPEndPoint localEndPoint, IPEndPoint remoteEndPoint, 
            SocketListenerUdp udp, IEnumerable<IIdleFeature> idleFeatures)
        {
            var inputPipe = new Pipe();
            var outputPipe = new Pipe();
        
            LocalEndPoint = localEndPoint;
            RemoteEndPoint = remoteEndPoint;
        
            var transport = new DuplexPipe(outputPipe.Reader, inputPipe.Writer);
            var application = new DuplexPipe(inputPipe.Reader, outputPipe.Writer);
            // The local names are the reverse of their roles in the pair: the pipe named transport
            // becomes the Application end. Received data flows through inputPipe to
            // Transport.Input, and bytes the consumer writes to Transport.Output reach RunSend
            // through outputPipe.
            _pipePair = new DuplexPipePair(application, transport);
            
            _udp = udp;
            Items = new ItemStore();
            Transport = _pipePair.Transport;

            _featureCollection = new DefaultFeatureCollection();
            // The statistics writer interface is not registered, so Features.Get for it throws.
            _featureCollection.Add<IConnectionLifetimeFeature>(this);
            _featureCollection.Add<IConnectionInformationFeature>(this);
            _featureCollection.Add<IConnectionStatisticAccessorFeatuer>(this);
            
            foreach (var idleFeature in idleFeatures)
            {
                _onIdle += idleFeature.OnIdle;
            }
        }

        internal async Task OnReceive(IPEndPoint remoteAddress, ReadOnlyMemory<byte> data)
        {
            // Data is dropped once the connection is closed, when it comes from another endpoint,
            // or when it is empty; write errors are swallowed. A write held up by pipe
            // backpressure also stalls the listener's receive loop.
            try
            {
                if (_closed)
                    return;
                
                if(!RemoteEndPoint.Equals(remoteAddress)) 
                    return;

                if (data.Length == 0)
                    return;

                await _pipePair.Application.Output.WriteAsync(data, _closeConnectionTokenSource.Token);
                LastReceivedPacket = DateTimeOffset.UtcNow;
                AddReceivedBytes(data.Length);
            }
            catch {}
        }

        /// <summary>
        /// Both transport ends are completed before Complete runs, so the consumer sees completion.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
           await Transport.Input.CompleteAsync().ConfigureAwait(false);
           await Transport.Output.CompleteAsync().ConfigureAwait(false);
           Complete(new Exception("Dispose connection"));
           _closeConnectionTokenSource.Dispose();
        }

        /// <summary>
        /// RunSend is async void, so sending runs in the background and StartAsync returns at once.
        /// </summary>
        public ValueTask StartAsync()
        {
            Started = DateTime.UtcNow;
            RunSend();
            return ValueTask.CompletedTask;
        }

        /// <summary>
        /// Each read takes everything buffered so far and sends it as one datagram, so several
        /// consumer writes can go out as one packet.
        /// </summary>
        private async void RunSend()
        {
            while (!_closed)
            {
                try
                {
                    var data = await Output.ReadAsync(_closeConnectionTokenSource.Token);

                    // A cancelled read, or a completed read with nothing left, ends the loop
                    // without calling Complete.
                    if (data.IsCanceled || (data.IsCompleted && data.Buffer.IsEmpty))
                    {
                        break;
                    }
                    
                    // ToArray copies the bytes before AdvanceTo releases the pipe memory; the
                    // await lasts only until the datagram is queued on the send channel.
                    await _udp.SendTo(RemoteEndPoint, data.Buffer.ToArray());
                    LastSentPacket = DateTimeOffset.UtcNow;
                    AddSentBytes(data.Buffer.Length);
                    
                    Output
                        .AdvanceTo(data.Buffer.End);
                }
                catch (Exception e)
                {
                    // After Complete, the loop condition sees the connection as closed and stops.
                    Complete(e);
                }
            }
        }

        /// <summary>
        /// Only the first call has any effect, so the first reason is kept. CancelPendingRead wakes
        /// a consumer waiting on Transport.Input, and removing the dictionary entry lets a later
        /// datagram from this peer create a new connection.
        /// </summary>
        public void Complete(Exception? reason = null)
        {
            if(_closed) 
                return;
            
            _closed = true;
            _closeConnectionTokenSource.Cancel();
            
            if (CompleteReason is null)
            {
                CompleteReason = reason;
            }
            
            Transport.Input.CancelPendingRead();
            _udp._accepted.TryRemove(RemoteEndPoint, out UdpSocketConnection?  removed);
        }

        /// <summary>
        /// Handlers run in the order they were added; if one throws, the later ones are skipped and
        /// the exception is swallowed.
        /// </summary>
        public void OnIdle(DateTimeOffset now)
        {
            try
            {
                _onIdle.Invoke(this, now);
            }
            catch (Exception) {}
        }
        public void AddReceivedBytes(long bytes)
        {
            Interlocked.Add(ref _receivedBytes, bytes);
        }

        public void AddSentBytes(long bytes)
        {
            Interlocked.Add(ref _sendBytes, bytes);
        }

        public (int ReceivedBytes, int SendBytes) ReadAndReset()
        {
            return ((int)(Interlocked.Exchange(ref _receivedBytes, 0)), (int)(Interlocked.Exchange(ref _sendBytes, 0)));
        }
    }
    
    public void Dispose()
    {
    }

    public void Unbind()
    {
    }

    private async Task SendTo(IPEndPoint remoteEndPoint, ReadOnlyMemory<byte> data)
    {
        await _sendToChannel.Writer.WriteAsync(new UdpSendTo(remoteEndPoint, data));
    }
    
    private async Task OnReceived(SocketReceiveFromResult result, byte[] packet)
    {
        // Converts IPv4-mapped senders to plain IPv4, so such a peer gets the same dictionary key
        // as its IPv4 endpoint.
        var remoteEndPoint = (IPEndPoint)result.RemoteEndPoint;
        if (remoteEndPoint.Address.IsIPv4MappedToIPv6)
        {
            remoteEndPoint = new IPEndPoint(remoteEndPoint.Address.MapToIPv4(), remoteEndPoint.Port);
        }

        if (_accepted.TryGetValue(remoteEndPoint, out var accepted))
        {
            Console.WriteLine("Append received to accepted connections");
            // Awaited, so writes to this connection's pipe happen one at a time and in order.
            await accepted.OnReceive(remoteEndPoint, packet[..result.ReceivedBytes]);
            return;
        }

        var newConnection = new UdpSocketConnection((IPEndPoint)BoundEndPoint, remoteEndPoint, this, _onIdle);
        
        // If another caller added this endpoint first, the new connection and this datagram are
        // both dropped.
        if (!_accepted.TryAdd(remoteEndPoint, newConnection))
        {
            Console.WriteLine("Warn fail to add new connection");
            return;
        }
        
        // The first datagram is written before the connection is queued, so whoever accepts it
        // finds the data already in its pipe.
        await newConnection.OnReceive(remoteEndPoint, packet[..result.ReceivedBytes]);
        _connectionsQueue.Writer.TryWrite(newConnection);
    }
}
