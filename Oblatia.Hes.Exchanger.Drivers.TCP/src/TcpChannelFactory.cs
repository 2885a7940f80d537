/*
 * Turns the stored string settings into a TcpChannel. The address is parsed as an IP literal or
 * else resolved through DNS, and the port and 7E1 flag are parsed from their strings. All three
 * keys must be present, because the dictionary indexer throws when one is missing.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.Hes.Exchanger.Drivers.TCP;

public class TcpChannelFactory : IChannelFactory
{
    private readonly Runtime _runtime;

    public TcpChannelFactory(Runtime runtime)
    {
        _runtime = runtime;
    }

    public Channel CreateChannel(Dictionary<string, string> commChannelSettings)
    {
        var ipStringSetting = commChannelSettings["CHAN_TYPE_TCP_OP_IP_ADDRESS"];

        IPAddress? ipAddress = null;
        if (!IPAddress.TryParse(ipStringSetting, out ipAddress))
        {
            // For a hostname, the first address DNS returns is used, whatever its address family.
            var ph = Dns.GetHostEntry(ipStringSetting);
            if (ph.AddressList.Length > 0)
                ipAddress = ph.AddressList[0];
        }

        if (ipAddress == null)
            throw new Exception("Can't resolve host IP address");

        var port = commChannelSettings["CHAN_TYPE_TCP_OP_IP_PORT"].Parse(ushort.Parse);
        if (port == 0)
            throw new ArgumentException("Invalid port number");

        var use7e1 = commChannelSettings["CHAN_TYPE_TCP_OP_USE_7E1"].Parse(bool.Parse);

        return new TcpChannel(
            _runtime,
            new IPEndPoint(ipAddress, port),
            use7e1);
    }

    /// <summary>
    /// Built from the raw setting strings, so a hostname and its IP address give different
    /// identifiers for the same endpoint.
    /// </summary>
    public string CreateIdentifier(Dictionary<string, string> commChannelSettings)
    {
        var ip = commChannelSettings["CHAN_TYPE_TCP_OP_IP_ADDRESS"];
        var port = commChannelSettings["CHAN_TYPE_TCP_OP_IP_PORT"];
        return "TCP_IP://" + ip + ":" + port;
    }
}
