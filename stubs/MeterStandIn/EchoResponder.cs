// Meter stand-in: the echo responder; sends back every byte it receives and logs both ways.
namespace MeterStandIn;

public sealed class EchoResponder : IResponder
{
    public async Task RunAsync(Stream stream, string peer, CancellationToken cancellationToken)
    {
        var buffer = new byte[4096];
        int read;
        while ((read = await stream.ReadAsync(buffer, cancellationToken)) > 0)
        {
            Log.Bytes(peer, "<<", buffer.AsSpan(0, read));
            await stream.WriteAsync(buffer.AsMemory(0, read), cancellationToken);
            await stream.FlushAsync(cancellationToken);
            Log.Bytes(peer, ">>", buffer.AsSpan(0, read));
        }
    }
}
