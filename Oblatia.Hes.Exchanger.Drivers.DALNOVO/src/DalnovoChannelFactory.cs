/*
 * Turns a settings dictionary into a DalnovoChannel and into a string key identifying that
 * channel. A host name that is not a literal IP address is resolved here, and the first resolved
 * address that accepts a TCP connection on the configured port is the one the channel gets.
 */
using System.Net;
using System.Net.Sockets;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.Hes.Exchanger.Drivers.DALNOVO
{
  public class DalnovoChannelFactory : IChannelFactory
  {
    private readonly Runtime _runtime;
    public DalnovoChannelFactory(Runtime runtime)
    {
      _runtime = runtime;
    }

    public Channel CreateChannel(Dictionary<string, string> commChannelSettings)
    {
      // The indexer throws KeyNotFoundException for a missing key; the fallback only covers a
      // stored null value.
      string login = commChannelSettings["CHAN_TYPE_DALNOVO_OP_SERVER_USER_NAME"] ?? "";
      string password = commChannelSettings["CHAN_TYPE_DALNOVO_OP_SERVER_PASSWORD"] ?? "";
      var deviceSerialNumber = commChannelSettings["CHAN_TYPE_DALNOVO_OP_DEVICE_SERIAL_NUMBER"];
      var deviceSystemAddress = commChannelSettings["CHAN_TYPE_DALNOVO_OP_DEVICE_SYSTEM_ADDRESS"].Parse(SystemAddress.Parse);
      var port = commChannelSettings["CHAN_TYPE_DALNOVO_OP_IP_PORT"].Parse(ushort.Parse);
      var use7E1 = commChannelSettings["CHAN_TYPE_DALNOVO_OP_USE_7E1"].Parse(bool.Parse);

      var host = commChannelSettings["CHAN_TYPE_DALNOVO_OP_IP_ADDRESS"];
      IPAddress? ip = null;
      // Each resolved address is probed with a short-lived TCP connection; failing addresses are
      // skipped silently, and if none connects ip stays null.
      if (!IPAddress.TryParse(host, out ip))
      {
        var hostIPs = Dns.GetHostEntry(host);
        foreach(var hostIp in hostIPs.AddressList)
        {
          try
          {
            using var socket = new Socket(SocketType.Stream, ProtocolType.Tcp);
            socket.Connect(hostIp, port);
            socket.Disconnect(false);
            socket.Dispose();  
            ip = hostIp;
            break;
          }
          catch (Exception){}
        }
      }

      if (ip == null)
      {
        _runtime.LogError("Fail to resolve DALNOVO host IP address");
        throw new Exception("Can't resolve DALNOVO host ip address");
      }

      return new DalnovoChannel(_runtime, ip, port, login, password, deviceSystemAddress.Address, deviceSerialNumber, use7E1);
    }

    public string CreateIdentifier(Dictionary<string, string> commChannelSettings)
    {
      object addressOrSN = string.IsNullOrWhiteSpace(commChannelSettings["CHAN_TYPE_DALNOVO_OP_DEVICE_SERIAL_NUMBER"])
            ? IPAddress.TryParse(commChannelSettings["CHAN_TYPE_DALNOVO_OP_DEVICE_SYSTEM_ADDRESS"], out IPAddress? ip)
              ? ip
              : commChannelSettings["CHAN_TYPE_DALNOVO_OP_DEVICE_SYSTEM_ADDRESS"].Parse(SystemAddress.Parse)
            : commChannelSettings["CHAN_TYPE_DALNOVO_OP_DEVICE_SERIAL_NUMBER"];
      var frowarder = $"{commChannelSettings["CHAN_TYPE_DALNOVO_OP_IP_ADDRESS"]}";
      var frowarderPort = $"{commChannelSettings["CHAN_TYPE_DALNOVO_OP_IP_PORT"]}";
      return $"DALNOVO_DEV://{frowarder}:{frowarderPort}/{addressOrSN}";
    }
  }
}
