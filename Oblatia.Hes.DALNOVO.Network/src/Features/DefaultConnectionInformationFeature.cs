/*
 * Holds a connection's local and remote endpoints, fixed at construction and exposed read-only as
 * its connection information feature.
 */
using System.Net;

namespace Oblatia.Hes.DALNOVO.Network.Features;

public class DefaultConnectionInformationFeature : IConnectionInformationFeature
{
    public DefaultConnectionInformationFeature(IPEndPoint localEndPoint, IPEndPoint remoteEndPoint)
    {
        LocalEndPoint = localEndPoint;
        RemoteEndPoint = remoteEndPoint;
    }

    public IPEndPoint LocalEndPoint { get;  }
    public IPEndPoint RemoteEndPoint { get;  }
}
