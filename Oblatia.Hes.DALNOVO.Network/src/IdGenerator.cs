namespace Oblatia.Hes.DALNOVO.Network;

/// <summary>
/// Hands out connection ids that are unique within the process.
/// </summary>
public static class IdGenerator
{
    private static long _lastId = DateTime.UtcNow.Ticks;

    public static string GetNextId() => Interlocked.Increment(ref _lastId).ToString("X16");
}
