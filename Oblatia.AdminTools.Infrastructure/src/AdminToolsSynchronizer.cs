/*
 * Keeps ISynchronizer lock records, each with an id, a timeout and a last-update time, in a
 * concurrent dictionary.
 */
using Oblatia.Hes.Exchanger.Core.Abstractions;

using System.Collections.Concurrent;

namespace Oblatia.AdminTools.Infrastructure;

public partial class AdminToolsSynchronizer : ISynchronizer
{
    ConcurrentDictionary<string, LockInfo> _locks = new();

    private record LockInfo(Guid Id, TimeSpan Timeout, DateTime LastUpdate);
}
