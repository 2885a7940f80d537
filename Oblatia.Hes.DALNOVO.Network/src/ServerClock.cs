using Oblatia.Hes.DALNOVO.Network.Abstractions;

namespace Oblatia.Hes.DALNOVO.Network;

/// <summary>
/// The system clock.
/// </summary>
public class ServerClock : IClock
{
    public DateTimeOffset Now => DateTimeOffset.Now;

    public DateTimeOffset UtcNow => DateTimeOffset.UtcNow;

    /// <summary>
    /// Local wall-clock ticks, which move with daylight-saving shifts; UtcTicks do not.
    /// </summary>
    public long Ticks => Now.Ticks;

    public long UtcTicks => UtcNow.Ticks;
}
