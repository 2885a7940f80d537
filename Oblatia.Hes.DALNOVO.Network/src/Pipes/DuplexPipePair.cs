/*
 * Bundles the transport and application ends of a connection's pipes and rejects null for either
 * end at construction.
 */
using System.IO.Pipelines;

namespace Oblatia.Hes.DALNOVO.Network.Pipes;

public readonly struct DuplexPipePair
{
    public IDuplexPipe Transport { get; }
    public IDuplexPipe Application { get; }

    public DuplexPipePair(IDuplexPipe transport, IDuplexPipe application)
    {
        Transport = transport ?? throw new ArgumentNullException(nameof(transport));
        Application = application ?? throw new ArgumentNullException(nameof(application));
    }
}
