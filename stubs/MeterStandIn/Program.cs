// Meter stand-in: a plain stand-in for the electricity meters and concentrators (devices) that the
// channel and protocol drivers talk to. It listens on TCP and/or a serial pseudo-terminal and hands
// each connection to the responder chosen by --mode (see Responders.cs).
//   dotnet run --project stubs/MeterStandIn -- --tcp 127.0.0.1:5000 --mode echo
//   dotnet run --project stubs/MeterStandIn -- --serial            (creates a pty pair, prints the device path)
//   dotnet run --project stubs/MeterStandIn -- --serial /dev/pts/N (uses one end of an existing pair)
//   dotnet run --project stubs/MeterStandIn -- --mode dlms --push 127.0.0.1:4059
//       (sends one push of the DLMS meter's push setup 1, 0.0.25.9.0.255, over WRAPPER to that address and exits)
using System.Net;
using MeterStandIn;

string? tcp = null, serial = null, push = null, mode = "echo";
for (var i = 0; i < args.Length; i++)
{
    switch (args[i])
    {
        case "--tcp" when i + 1 < args.Length: tcp = args[++i]; break;
        case "--serial": serial = i + 1 < args.Length && !args[i + 1].StartsWith("--") ? args[++i] : "pty"; break;
        case "--mode" when i + 1 < args.Length: mode = args[++i]; break;
        case "--push" when i + 1 < args.Length: push = args[++i]; break;
        default: return Usage();
    }
}

if (!Responders.All.TryGetValue(mode, out var create))
    return Usage();
if (tcp is null && serial is null)
    tcp = "127.0.0.1:5000";

var responder = create();
if (push is not null)
{
    if (responder is not DlmsResponder dlms)
        return Usage();
    var to = IPEndPoint.Parse(push);
    var reply = dlms.Meter.SendPush(to.Address.ToString(), to.Port, "0.0.25.9.0.255", Gurux.DLMS.Enums.InterfaceType.WRAPPER, 16);
    Console.WriteLine(reply == null ? "push sent; no reply" : "push sent; reply " + Convert.ToHexString(reply));
    return 0;
}
var hosts = new List<Task>();
if (tcp is not null)
    hosts.Add(new TcpHost(IPEndPoint.Parse(tcp), responder).RunAsync(CancellationToken.None));
if (serial is not null)
    hosts.Add(new SerialHost(serial, responder).RunAsync(CancellationToken.None));
await Task.WhenAll(hosts);
return 0;

static int Usage()
{
    Console.Error.WriteLine($"usage: MeterStandIn [--tcp 127.0.0.1:5000] [--serial [/dev/pts/N]] [--mode {string.Join('|', Responders.All.Keys)}] [--push HOST:PORT (mode dlms)]");
    return 2;
}
