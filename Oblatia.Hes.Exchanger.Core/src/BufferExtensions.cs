namespace Oblatia.Hes.Exchanger.Core;

public static class BufferExtensions
{
    /// <summary>
    /// Bytes as upper-case hex pairs separated by spaces, e.g. "7E A0 07", for traffic logs.
    /// </summary>
    public static string GetNiceBufferString(this ReadOnlySpan<byte> buffer) =>
        buffer.IsEmpty ? string.Empty : BitConverter.ToString(buffer.ToArray()).Replace('-', ' ');
}
