// Meter stand-in: serves a serial line, either a pseudo-terminal pair it makes itself ("pty") or a
// tty path given on the command line (e.g. one end of a pair made by socat).
namespace MeterStandIn;

public sealed class SerialHost(string path, IResponder responder)
{
    public async Task RunAsync(CancellationToken cancellationToken)
    {
        using var terminal = path == "pty" ? PseudoTerminal.Open() : PseudoTerminal.OpenDevice(path);
        Log.Info($"serial: {terminal.DevicePath}");
        await responder.RunAsync(terminal.Stream, terminal.DevicePath, cancellationToken);
    }
}
