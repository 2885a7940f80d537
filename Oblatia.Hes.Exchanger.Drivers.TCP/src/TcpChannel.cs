/*
 * A channel that talks to one TCP server endpoint over a pipeline-based socket connection. Open
 * connects by blocking on the async connect and swaps out any earlier connection. Close completes
 * the current connection and hands it off for disposal without waiting. Reads and writes go
 * through stream views over the connection's input and output pipes. They report the bytes as they
 * cross the wire to the runtime and apply the optional 7E1 step on the way in or out. Each I/O
 * method returns 0 when there is no connection or the operation was cancelled; on other errors it
 * logs, closes the channel and rethrows.
 */
using System;
using System.Buffers;
using System.IO.Pipelines;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.Hes.DALNOVO.Network;
using Oblatia.Hes.DALNOVO.Network.Abstractions;
using Oblatia.Hes.DALNOVO.Network.Features;
using Oblatia.Hes.DALNOVO.Network.Sockets;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.Common;
using Oblatia.Hes.Exchanger.Drivers.TCP.Properties;

namespace Oblatia.Hes.Exchanger.Drivers.TCP;

public class TcpChannel : Channel
{
    /// <summary>
    /// One clock shared by every channel instance and passed to each connection factory.
    /// </summary>
    private static readonly IClock _clock = new ServerClock();

    private readonly IPEndPoint _serverEndPoint;

    /// <summary>
    /// Each channel gets its own factory; the rate limit and timeouts are passed as given, and no
    /// idle features are registered.
    /// </summary>
    private readonly SocketConnectionFactory _connectionFactory = new(
        _clock,
        Array.Empty<IIdleFeature>(),
        true,
        false,
        maxRecvBytesPerSecond: 10000,
        idleTimeout: 2500,
        ioTimeout: 2500);

    private readonly bool _use7E1;

    /// <summary>
    /// Null until a connect succeeds and again after Close; IsOpen and every read and write start
    /// from this field.
    /// </summary>
    private IConnection? _socketClientConnection;

    public TcpChannel(
        Runtime runtime,
        IPEndPoint serverEndPoint,
        bool use7e1 = false) : base(runtime)
    {
        _serverEndPoint = serverEndPoint;
        _use7E1 = use7e1;
    }

    /// <summary>
    /// The open state comes from the live connection, so setting it directly throws
    /// NotSupportedException.
    /// </summary>
    public override bool IsOpen
    {
        get => _socketClientConnection != null && _socketClientConnection.IsConnected;
        protected set => throw new NotSupportedException();
    }

    public override bool AllowWrite { get; } = true;
    public override bool AllowRead { get; } = true;
    public override bool AllowAsyncOperation { get; } = true;

    /// <summary>
    /// Returns true at once if already connected. Otherwise it connects, and only when the new
    /// connection reports connected is the previous one closed, under a 10-second token.
    /// Cancellation and disposal end in false with nothing logged; other errors are logged with
    /// localized socket text.
    /// </summary>
    public override bool Open(CancellationToken cancellationToken = default)
    {
        if (IsOpen)
            return IsOpen;
        try
        {
            Runtime.LogLocalizedInfo(nameof(Resources.LogMessage_TryOpenChannel), _serverEndPoint);
            var old = _socketClientConnection;
            // The async connect is waited on synchronously, so the calling thread blocks until
            // connect and start finish or throw.
            _socketClientConnection = CreateClientConnection(cancellationToken).GetAwaiter().GetResult();

            if (IsOpen)
            {
                try
                {
                    // Errors from closing the old connection are dropped, so they cannot turn a
                    // successful open into a failure.
                    if (old != null)
                        using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(10)))
                         CloseAndDisposeConnectionSync(old, cts.Token);
                }
                catch
                {
                    // ignored
                }

                Runtime.LogLocalizedInfo(nameof(Resources.LogMessage_ChannelIsOpenNow), _serverEndPoint);
            }

            return IsOpen;
        }
        catch (OperationCanceledException operationCanceledException)
        {
        }
        catch (ObjectDisposedException)
        {
        }
        catch (Exception ex)
        {
            _runtime.LogLocalizedError(nameof(Resources.LogMessage_ConnectError), GetExceptionMessage(ex));
        }

        return false;
    }

    /// <summary>
    /// Because this is async void, the caller regains control at the first await and disposal
    /// errors are swallowed here. The closed message is logged only if the channel was open on
    /// entry.
    /// </summary>
    public override async void Close()
    {
        try
        {
            var msgRequired = false;
            if (IsOpen)
            {
                msgRequired = true;
                Runtime.LogLocalizedInfo(nameof(Resources.LogMessage_TryCloseChannel), _serverEndPoint);

                try
                {
                    // Complete signals the end of the connection's pipes before the disposal
                    // below.
                    _socketClientConnection?.Complete();
                }
                catch
                {
                    // ignore
                }
            }

            if (_socketClientConnection is { } connection)
            {
                // The field is cleared before the disposal is awaited, so an Open right after this
                // Close starts a fresh connection that the disposal leaves alone.
                _socketClientConnection = null;
                try
                {
                    using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(10));
                    await CloseAndDisposeConnectionSync(connection, cts.Token).ConfigureAwait(false);
                }
                catch
                {
                    // ignored
                }
            }

            if (msgRequired) Runtime.LogLocalizedInfo(nameof(Resources.LogMessage_ChannelIsCloseNow), _serverEndPoint);
        }
        catch (Exception)
        {
            // ignored
        }
    }

    /// <summary>
    /// Reads up to lenght bytes into buffer at offset. It returns 0 for no connection, for
    /// cancellation, or for an orderly remote close, and a remote close also closes the channel.
    /// </summary>
    public override int Read(byte[] buffer, int offset, int lenght)
    {
        try
        {
            if (_socketClientConnection == null)
            {
                _runtime.LogDebug("Попытка чтения при закрытом соединении");
                return 0;
            }

            var internalBuffer = _socketClientConnection.Transport.Input;

            Memory<byte> data = new(buffer, offset, lenght);
            // Passing true keeps the pipe reader open when the wrapper stream is dropped, so each
            // call can build a new wrapper.
            var result = internalBuffer.AsStream(true).Read(data.Span);

            // A zero-byte read from the pipe stream means the peer ended the stream.
            if (result == 0)
            {
                _runtime.LogWarning(string.Format(Resources.LogMessage_GracefulRemoteClose, _serverEndPoint));
                Close();
                return 0;
            }

            // The runtime sees the bytes as received, before 7E1 decoding runs over the same
            // memory.
            LogIn(buffer.AsMemory().Slice(offset, result));

            if (_use7E1)
                Decode7E1(data);

            return result;
        }
        catch (OperationCanceledException operationCanceledException)
        {
        }
        catch (Exception ex)
        {
            _runtime.LogLocalizedError(nameof(Resources.LogMessage_ReceiveError), GetExceptionMessage(ex));

            try
            {
                Close();
            }
            catch
            {
                // ignored
            }

            throw;
        }

        return 0;
    }

    /// <summary>
    /// The async form of Read, with the same return values; the token is passed only to the stream
    /// read.
    /// </summary>
    public override async ValueTask<int> ReadAsync(
        byte[] buffer,
        int offset,
        int lenght,
        CancellationToken cancellationToken = default)
    {
        try
        {
            if (_socketClientConnection == null)
            {
                _runtime.LogDebug("Попытка чтения при закрытом соединении");
                return 0;
            }

            var internalBuffer = _socketClientConnection.Transport.Input;

            Memory<byte> memory = new(buffer, offset, lenght);
            var result = await internalBuffer.AsStream(true).ReadAsync(
                memory,
                cancellationToken);

            if (result == 0)
            {
                _runtime.LogWarning(string.Format(Resources.LogMessage_GracefulRemoteClose, _serverEndPoint));
                Close();
                return 0;
            }

            LogIn(memory[..result]);

            if (_use7E1)
                Decode7E1(memory);

            return result;
        }
        catch (OperationCanceledException operationCanceledException)
        {
        }
        catch (Exception ex)
        {
            _runtime.LogLocalizedError(nameof(Resources.LogMessage_ReceiveError), GetExceptionMessage(ex));

            try
            {
                Close();
            }
            catch
            {
                // ignored
            }

            throw;
        }

        return 0;
    }

    /// <summary>
    /// Returns length, the caller's count, once the stream write finishes; 0 means there is no
    /// connection or the write was cancelled.
    /// </summary>
    public override int Write(byte[] buffer, int offset, int length)
    {
        try
        {
            if (_socketClientConnection == null)
            {
                _runtime.LogDebug("Попытка записи при закрытом соединении");
                return 0;
            }

            // The 7E1 step gets a Memory over the caller's own array, not a copy, and LogOut
            // reports that memory after the step.
            Memory<byte> memory = OnWritePrepare(buffer, offset, length);

            _socketClientConnection.Transport.Output.AsStream(true).Write(memory.Span);

            LogOut(memory);

            return length;
        }
        catch (OperationCanceledException operationCanceledException)
        {
        }
        catch (Exception ex)
        {
            _runtime.LogLocalizedError(nameof(Resources.LogMessage_SendError), GetExceptionMessage(ex));

            try
            {
                Close();
            }
            catch
            {
                // ignored
            }

            throw;
        }

        return 0;
    }

    /// <summary>
    /// The async form of Write; cancellation through the token ends in 0, not an exception.
    /// </summary>
    public override async ValueTask<int> WriteAsync(
        byte[] buffer,
        int offset,
        int length,
        CancellationToken cancellationToken = default)
    {
        try
        {
            if (_socketClientConnection == null)
            {
                _runtime.LogDebug("Попытка записи при закрытом соединении");
                return 0;
            }

            Memory<byte> memory = OnWritePrepare(buffer, offset, length);

            await _socketClientConnection.Transport.Output.AsStream(true).WriteAsync(memory, cancellationToken);

            LogOut(memory);

            return length;
        }
        catch (OperationCanceledException operationCanceledException)
        {
        }
        catch (Exception ex)
        {
            _runtime.LogLocalizedError(nameof(Resources.LogMessage_SendError), GetExceptionMessage(ex));

            try
            {
                Close();
            }
            catch
            {
                // ignored
            }

            throw;
        }

        return 0;
    }

    private Memory<byte> OnWritePrepare(
        byte[] buffer,
        int offset,
        int length)
    {
        Memory<byte> result = new(buffer, offset, length);

        if (_use7E1)
            Apply7E1(result);

        return result;
    }

    /// <summary>
    /// Falls back to ex.Message when no localized text exists. For a socket error whose resource is
    /// missing, TryGetText hands back the lookup key itself, and that key is not used.
    /// </summary>
    private static string GetExceptionMessage(Exception ex)
    {
        return ExceptionHelper.TryGetText(ex, out var msg) ? msg : ex.Message;
    }

    private static async Task CloseAndDisposeConnectionSync(
        IConnection connection,
        CancellationToken cancellationToken = default)
    {
        if (connection.IsConnected)
            connection.Complete();
        await connection.DisposeAsync().ConfigureAwait(false);
    }

    /// <summary>
    /// Creates the connection to _serverEndPoint and starts it; any failure is logged here and
    /// rethrown to Open.
    /// </summary>
    private async Task<IConnection> CreateClientConnection(CancellationToken cancellationToken)
    {
        try
        {
            var connection = await _connectionFactory.CreateClientConnectionAsync(
                _serverEndPoint,
                cancellationToken);

            await connection.StartAsync().ConfigureAwait(false);
            return connection;
        }
        catch (Exception ex)
        {
            _runtime.LogLocalizedError(nameof(Resources.LogMessage_ConnectError), GetExceptionMessage(ex));
            throw;
        }
    }

    /// <summary>
    /// Hands any current connection to CloseAndDisposeConnectionSync before the base disposal runs.
    /// </summary>
    protected override void OnDisposing()
    {
        if (_socketClientConnection != null)
            using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(10)))
             CloseAndDisposeConnectionSync(_socketClientConnection, cts.Token);
        base.OnDisposing();
    }

    /// <summary>
    /// Utils takes the memory by ref, so a local copy is passed and the in parameter stays
    /// read-only.
    /// </summary>
    private static void Apply7E1(in Memory<byte> memory)
    {
        var data = memory;
        Utils.Apply7E1(ref data);
    }

    private static void Decode7E1(in Memory<byte> memory)
    {
        var data = memory;
        Utils.Decode7E1(ref data);
    }

    /// <summary>
    /// Copied to a local because OnDataReceived takes a ref, and an in parameter cannot be passed
    /// by ref.
    /// </summary>
    private void LogIn(in ReadOnlyMemory<byte> data)
    {
        var received = data;
        _runtime.OnDataReceived(ref received);
    }

    private void LogOut(in ReadOnlyMemory<byte> data)
    {
        var sent = data;
        _runtime.OnDataSend(ref sent);
    }

    private void ThrowIfNotOpen()
    {
        ThrowHelper.If(!IsOpen, () => new Exception(Global.GetLocalized(nameof(Resources.Error_CallOpenFirst))));
    }
}
