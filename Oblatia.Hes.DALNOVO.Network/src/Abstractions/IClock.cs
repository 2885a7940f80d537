/*
 * Abstract time source that gives both local and UTC time, either as offsets or as ticks.
 */
namespace Oblatia.Hes.DALNOVO.Network.Abstractions;

public interface IClock
{
    DateTimeOffset Now { get; }

    DateTimeOffset UtcNow { get; }

    long Ticks { get; }

    long UtcTicks { get; }
}
