using System.Collections.Concurrent;

namespace Oblatia.Hes.DALNOVO.Network;

/// <summary>
/// Per-connection bag of values that the services attach to a connection.
/// </summary>
public class ItemStore : ConcurrentDictionary<object, object?>
{
}
