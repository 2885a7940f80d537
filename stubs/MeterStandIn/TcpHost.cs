// Meter stand-in: accepts TCP connections and hands each to the responder.
using System.Net;
using System.Net.Sockets;

namespace MeterStandIn;

public sealed class TcpHost(IPEndPoint endPoint, IResponder responder)
{
    public async Task RunAsync(CancellationToken cancellationToken)
    {
        using var listener = new TcpListener(endPoint);
        listener.Start();
        Log.Info($"tcp: listening on {listener.LocalEndpoint}");
        while (!cancellationToken.IsCancellationRequested)
        {
            var client = await listener.AcceptTcpClientAsync(cancellationToken);
            _ = ServeAsync(client, cancellationToken);
        }
    }

    private async Task ServeAsync(TcpClient client, CancellationToken cancellationToken)
    {
        var peer = client.Client.RemoteEndPoint?.ToString() ?? "tcp";
        Log.Info($"{peer} connected");
        try
        {
            using (client)
                await responder.RunAsync(client.GetStream(), peer, cancellationToken);
        }
        catch (Exception e) when (e is IOException or SocketException or OperationCanceledException)
        {
        }
        Log.Info($"{peer} closed");
    }
}
