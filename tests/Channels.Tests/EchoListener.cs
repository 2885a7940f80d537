using System.Net;
using System.Net.Sockets;

namespace Channels.Tests;

/// <summary>
/// A TCP listener on 127.0.0.1 (random port) that sends back what it gets and keeps what came.
/// </summary>
internal sealed class EchoListener : IAsyncDisposable
{
    /// <summary>
    /// Port 0 lets the system pick a free port; EndPoint reports the one it got.
    /// </summary>
    private readonly TcpListener _listener = new(IPAddress.Loopback, 0);
    private readonly CancellationTokenSource _stop = new();
    private readonly List<byte> _received = [];
    private readonly Task _accepting;

    public EchoListener()
    {
        _listener.Start();
        // The accept loop starts here and runs until DisposeAsync, which awaits it.
        _accepting = AcceptAsync();
    }

    public IPEndPoint EndPoint => (IPEndPoint)_listener.LocalEndpoint;

    public byte[] Received
    {
        get { lock (_received) return _received.ToArray(); }
    }

    private async Task AcceptAsync()
    {
        try
        {
            while (true)
            {
                var client = await _listener.AcceptTcpClientAsync(_stop.Token);
                // Each connection is echoed without awaiting, so several clients are served at
                // once.
                _ = EchoAsync(client);
            }
        }
        catch (Exception e) when (e is OperationCanceledException or SocketException or ObjectDisposedException) { }
    }

    private async Task EchoAsync(TcpClient client)
    {
        using (client)
        {
            var stream = client.GetStream();
            var buffer = new byte[1024];
            try
            {
                int read;
                while ((read = await stream.ReadAsync(buffer, _stop.Token)) > 0)
                {
                    // Locked because echo tasks run at the same time as each other and as the
                    // Received getter.
                    lock (_received) _received.AddRange(buffer.AsSpan(0, read).ToArray());
                    await stream.WriteAsync(buffer.AsMemory(0, read), _stop.Token);
                }
            }
            catch (Exception e) when (e is OperationCanceledException or IOException) { }
        }
    }

    public async ValueTask DisposeAsync()
    {
        // Cancel and Stop come first: awaiting the accept loop before them would never return.
        _stop.Cancel();
        _listener.Stop();
        await _accepting;
    }

    /// <summary>A port on 127.0.0.1 that nothing listens on.</summary>
    public static int FreePort()
    {
        using var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        return ((IPEndPoint)probe.LocalEndpoint).Port;
    }
}
