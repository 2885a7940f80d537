// GSM modem stand-in: a USB GSM modem on a pseudo-terminal (or a given tty) that passes the SMS it
// sends to simulated GSM modules and stores their replies, as a modem with a SIM would.
//   dotnet run --project stubs/GsmModem -- [--device PATH] [--password 12345678] [--platform 8420] [--version 2.6]
using GsmModem;
using MeterStandIn;

string device = null, password = "12345678", platform = "8420", version = "2.6";
for (int i = 0; i + 1 < args.Length; i += 2)
{
    switch (args[i])
    {
        case "--device": device = args[i + 1]; break;
        case "--password": password = args[i + 1]; break;
        case "--platform": platform = args[i + 1]; break;
        case "--version": version = args[i + 1]; break;
    }
}

using var terminal = device == null ? PseudoTerminal.Open() : PseudoTerminal.OpenDevice(device);
var network = new ModuleNetwork(password, int.Parse(platform), version) { Log = Console.WriteLine };
using var modem = new Modem(terminal.Stream, network) { Log = Console.WriteLine };
Console.WriteLine($"GSM modem stand-in on {terminal.DevicePath} (module password {password}, platform {platform}, firmware {version})");
modem.Run();
await Task.Delay(Timeout.Infinite);
