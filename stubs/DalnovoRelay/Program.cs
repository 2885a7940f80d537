// DALNOVO relay stand-in: a plain stand-in for the DALNOVO server (a server that commands other
// machines). It takes the DALNOVO channel's frames on --listen and relays each device's payload
// bytes to the meter stand-in at --meter, and the meter's replies back.
//   dotnet run --project stubs/DalnovoRelay -- --listen 127.0.0.1:22002 --meter 127.0.0.1:5000 [--user U --password P]
using System.Net;
using DalnovoRelay;

string listen = "127.0.0.1:22002", meter = "127.0.0.1:5000";
string? user = null, password = null;
for (var i = 0; i + 1 < args.Length; i += 2)
{
    switch (args[i])
    {
        case "--listen": listen = args[i + 1]; break;
        case "--meter": meter = args[i + 1]; break;
        case "--user": user = args[i + 1]; break;
        case "--password": password = args[i + 1]; break;
        default: return Usage();
    }
}
if (args.Length % 2 != 0)
    return Usage();

await using var server = new RelayServer(IPEndPoint.Parse(listen), IPEndPoint.Parse(meter), user, password);
server.Start();
Console.WriteLine($"DALNOVO relay: listening on {server.LocalEndPoint}, meter at {meter}");
await Task.Delay(Timeout.Infinite);
return 0;

static int Usage()
{
    Console.Error.WriteLine("usage: DalnovoRelay [--listen 127.0.0.1:22002] [--meter 127.0.0.1:5000] [--user NAME --password PASS]");
    return 2;
}
