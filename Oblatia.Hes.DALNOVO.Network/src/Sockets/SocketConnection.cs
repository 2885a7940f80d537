using System.IO.Pipelines;
using System.Net;
using System.Net.Sockets;
using Oblatia.Hes.DALNOVO.Network.Abstractions;
using Oblatia.Hes.DALNOVO.Network.Extensions;
using Oblatia.Hes.DALNOVO.Network.Features;
using Oblatia.Hes.DALNOVO.Network.Pipes;

namespace Oblatia.Hes.DALNOVO.Network.Sockets;

/// <summary>
/// One TCP socket seen through a pair of pipes: bytes written to Transport.Output are sent, received
/// bytes show up on Transport.Input, and a peer close completes Transport.Input.
/// </summary>
internal sealed class SocketConnection : IConnection, IConnectionLifetimeFeature, IConnectionInformationFeature
{
    private readonly Socket _socket;
    private readonly IClock _clock;
    private readonly IDuplexPipe _socketSide;
    private readonly DefaultFeatureCollection _features = new();
    private readonly DefaultConnectionStatisticFeature _statistic = new();
    /// <summary>
    /// Starts as an empty delegate so idle features can be added and calling it never meets null.
    /// </summary>
    private readonly Action<IConnection, DateTimeOffset> _onIdle = (_, _) => { };
    private readonly CancellationTokenSource _closed = new();
    private readonly int _maxRecvBytesPerSecond;
    private readonly int _idleTimeout;
    private readonly int _ioTimeout;
    private Task _receiving = Task.CompletedTask;
    private Task _sending = Task.CompletedTask;
    /// <summary>
    /// 0 while open, 1 after Complete; changed only by Interlocked.Exchange so completion runs
    /// once.
    /// </summary>
    private int _completed;

    public SocketConnection(Socket socket, IClock clock, IEnumerable<IIdleFeature> idleFeatures,
        int maxRecvBytesPerSecond, int idleTimeout, int ioTimeout)
    {
        _socket = socket;
        _clock = clock;
        _maxRecvBytesPerSecond = maxRecvBytesPerSecond;
        _idleTimeout = idleTimeout;
        _ioTimeout = ioTimeout;
        LocalEndPoint = (IPEndPoint)socket.LocalEndPoint!;
        RemoteEndPoint = (IPEndPoint)socket.RemoteEndPoint!;

        var input = new Pipe();
        var output = new Pipe();
        // The application uses input's reader and output's writer; the socket side holds the
        // opposite ends.
        Transport = new DuplexPipe(input.Reader, output.Writer);
        _socketSide = new DuplexPipe(output.Reader, input.Writer);

        _features.Add<IConnectionLifetimeFeature>(this);
        _features.Add<IConnectionInformationFeature>(this);
        _features.Add<IConnectionStatisticAccessorFeatuer>(_statistic);
        _features.Add<IConnectionStatisticWriterFeature>(_statistic);
        foreach (var idleFeature in idleFeatures)
            _onIdle += idleFeature.OnIdle;
    }

    public string Id { get; set; } = IdGenerator.GetNextId();
    public string ServiceId { get; set; } = string.Empty;
    public bool IsConnected => Volatile.Read(ref _completed) == 0;
    public IDuplexPipe? Transport { get; set; }
    public ItemStore Items { get; } = new();
    public IFeatureAccessor Features => _features;
    public Exception? CompleteReason { get; private set; }
    public ConnectionState State { get; set; }
    public DateTimeOffset Started { get; private set; }
    public DateTimeOffset LastReceivedPacket { get; private set; }
    public DateTimeOffset LastSentPacket { get; private set; }
    public IPEndPoint LocalEndPoint { get; }
    public IPEndPoint RemoteEndPoint { get; }

    public ValueTask StartAsync()
    {
        // Started counts as activity, so a new connection has a full idle timeout before its first
        // packet.
        Started = _clock.UtcNow;
        State = ConnectionState.Online;
        _receiving = ReceiveLoop();
        _sending = SendLoop();
        return ValueTask.CompletedTask;
    }

    /// <summary>
    /// Runs once; the first reason is kept. Both loops stop and complete their pipe ends.
    /// </summary>
    public void Complete(Exception? reason = default)
    {
        // Later calls, from either loop, OnIdle or DisposeAsync, return here and their reason is
        // lost.
        if (Interlocked.Exchange(ref _completed, 1) == 1)
            return;
        CompleteReason = reason;
        State = ConnectionState.Offline;
        try { _closed.Cancel(); } catch { }
        // Shutdown is tried even if cancelling threw; errors from an already closed socket are
        // ignored.
        try { _socket.Shutdown(SocketShutdown.Both); } catch { }
    }

    /// <summary>
    /// Closes the connection once nothing was received or sent for longer than the idle timeout,
    /// then hands the call to the idle features.
    /// </summary>
    public void OnIdle(DateTimeOffset now)
    {
        // The timeout is in milliseconds: e.g. 30000 with the latest activity 31 s ago closes;
        // zero or less never closes.
        var last = new[] { Started, LastReceivedPacket, LastSentPacket }.Max();
        if (_idleTimeout > 0 && IsConnected && (now - last).TotalMilliseconds > _idleTimeout)
        {
            State = ConnectionState.Idle;
            Complete(new TimeoutException("Connection idle timeout"));
        }

        // Idle features run on every call, also after closing; their exceptions never reach the
        // caller.
        try { _onIdle(this, now); } catch { }
    }

    public async ValueTask DisposeAsync()
    {
        Complete();
        // The loops finish before the pipes complete and the socket and token source are disposed.
        await Task.WhenAll(_receiving, _sending).ConfigureAwait(false);
        await _socketSide.Input.CompleteAsync().ConfigureAwait(false);
        await _socketSide.Output.CompleteAsync().ConfigureAwait(false);
        if (Transport is { } transport)
        {
            await transport.Input.CompleteAsync().ConfigureAwait(false);
            await transport.Output.CompleteAsync().ConfigureAwait(false);
        }
        _socket.Dispose();
        _closed.Dispose();
    }

    private async Task ReceiveLoop()
    {
        var writer = _socketSide.Output;
        Exception? error = null;
        var windowStart = _clock.UtcNow;
        long windowBytes = 0;
        try
        {
            // Cancellation, and socket errors from closing or an aborted connection, end the loop
            // without an error; others become the reason.
            while (!_closed.IsCancellationRequested)
            {
                // Receives straight into pipe memory of at least 4096 bytes; zero received means
                // the peer closed its side.
                var received = await _socket.ReceiveAsync(writer.GetMemory(4096), SocketFlags.None, _closed.Token).ConfigureAwait(false);
                if (received == 0)
                    break;
                writer.Advance(received);
                LastReceivedPacket = _clock.UtcNow;
                _statistic.AddReceivedBytes(received);
                var flush = await writer.FlushAsync(_closed.Token).ConfigureAwait(false);
                // The reader completed or the flush was cancelled, so nobody takes more data.
                if (flush.IsCompleted || flush.IsCanceled)
                    break;

                // A limit of zero or less turns throttling off.
                if (_maxRecvBytesPerSecond <= 0)
                    continue;
                windowBytes += received;
                var elapsed = _clock.UtcNow - windowStart;
                if (elapsed < TimeSpan.FromSeconds(1) && windowBytes < _maxRecvBytesPerSecond)
                    continue;
                // Limit reached inside the second: wait out the rest, e.g. limit 1000 and 1200
                // bytes after 300 ms waits 700 ms.
                if (elapsed < TimeSpan.FromSeconds(1))
                    await Task.Delay(TimeSpan.FromSeconds(1) - elapsed, _closed.Token).ConfigureAwait(false);
                windowStart = _clock.UtcNow;
                windowBytes = 0;
            }
        }
        catch (OperationCanceledException) { }
        catch (SocketException e) when (_closed.IsCancellationRequested || e.SocketErrorCode.IsConnectionAbortError()) { }
        catch (Exception e) { error = e; }

        // The error, or a normal end when null, reaches the application's reader.
        await writer.CompleteAsync(error).ConfigureAwait(false);
        Complete(error);
    }

    private async Task SendLoop()
    {
        var reader = _socketSide.Input;
        Exception? error = null;
        try
        {
            while (true)
            {
                var result = await reader.ReadAsync(_closed.Token).ConfigureAwait(false);
                if (result.IsCanceled)
                    break;
                var buffer = result.Buffer;
                foreach (var segment in buffer)
                {
                    // Each segment gets its own timeout, so ioTimeout limits one send, not the
                    // whole buffer.
                    using var timeout = CancellationTokenSource.CreateLinkedTokenSource(_closed.Token);
                    if (_ioTimeout > 0)
                        timeout.CancelAfter(_ioTimeout);
                    // A cancel here that is not the close is the send timeout and is reported as a
                    // TimeoutException.
                    var sent = await _socket.SendAsync(segment, SocketFlags.None, timeout.Token).ConfigureAwait(false);
                    _statistic.AddSentBytes(sent);
                }

                // An empty completed read is not counted as a send.
                if (!buffer.IsEmpty)
                    LastSentPacket = _clock.UtcNow;
                reader.AdvanceTo(buffer.End);
                if (result.IsCompleted)
                    break;
            }
        }
        catch (OperationCanceledException) when (_closed.IsCancellationRequested) { }
        catch (OperationCanceledException e) { error = new TimeoutException("Send timed out", e); }
        catch (SocketException e) when (_closed.IsCancellationRequested || e.SocketErrorCode.IsConnectionAbortError()) { }
        catch (Exception e) { error = e; }

        await reader.CompleteAsync().ConfigureAwait(false);
        Complete(error);
    }
}
