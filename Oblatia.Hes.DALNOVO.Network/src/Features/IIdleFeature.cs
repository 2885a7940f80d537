/*
 * A connection feature whose idle callback receives the connection and the current time.
 */
using Oblatia.Hes.DALNOVO.Network.Abstractions;

namespace Oblatia.Hes.DALNOVO.Network.Features;

public interface IIdleFeature : IConnectionFeature
{
    void OnIdle(IConnection connection, DateTimeOffset now);
}
