using System.Net;
using Oblatia.Hes.DALNOVO.Network.Abstractions;

namespace Oblatia.Hes.DALNOVO.Network.Features;

/// <summary>
/// Both endpoints are IPEndPoint, so this feature fits only IP-based transports.
/// </summary>
public interface IConnectionInformationFeature : IConnectionFeature
{
    /// <summary>
    /// IP адрес запрашиваемый сервером
    /// </summary>
    IPEndPoint LocalEndPoint { get; }


    /// <summary>
    /// Remote Ip address
    /// </summary>
    IPEndPoint RemoteEndPoint { get; }
}
