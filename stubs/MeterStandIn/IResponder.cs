// Meter stand-in: what a device responder implements. One instance serves every connection of the
// process, so state it keeps (e.g. a table of values) is shared between them.
namespace MeterStandIn;

public interface IResponder
{
    /// <summary>Serves one connection until the peer closes it.</summary>
    Task RunAsync(Stream stream, string peer, CancellationToken cancellationToken);
}
