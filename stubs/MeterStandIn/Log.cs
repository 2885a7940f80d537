// Meter stand-in: console log of what arrives and what is sent.
namespace MeterStandIn;

public static class Log
{
    public static void Info(string message) => Console.WriteLine($"{DateTime.Now:HH:mm:ss.fff} {message}");

    public static void Bytes(string peer, string direction, ReadOnlySpan<byte> data)
        => Info($"{peer} {direction} {Convert.ToHexString(data)}");
}
