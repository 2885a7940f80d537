namespace Oblatia.AdminTools.Infrastructure;

/// <summary>
/// Named locks of this process. A lock is held until its holder frees it, or until the holder
/// lets its timeout pass without an Update; then it counts as abandoned and the next TryEnter
/// takes it. TryEnter waits up to its timeout for a held lock.
/// </summary>
public partial class AdminToolsSynchronizer
{
    private static readonly TimeSpan _pollInterval = TimeSpan.FromMilliseconds(20);

    public async Task<(bool, Guid?)> TryEnter(string resource, TimeSpan timeout, CancellationToken cancellationToken = default)
    {
        var deadline = DateTime.UtcNow + timeout;
        var id = Guid.NewGuid();
        while (true)
        {
            var now = DateTime.UtcNow;
            var holder = _locks.AddOrUpdate(resource,
                _ => new LockInfo(id, timeout, now),
                (_, held) => now - held.LastUpdate > held.Timeout ? new LockInfo(id, timeout, now) : held);
            if (holder.Id == id)
                return (true, id);
            var left = deadline - now;
            if (left <= TimeSpan.Zero || cancellationToken.IsCancellationRequested)
                return (false, null);
            try
            {
                await Task.Delay(left < _pollInterval ? left : _pollInterval, cancellationToken);
            }
            catch (OperationCanceledException)
            {
                return (false, null);
            }
        }
    }

    public Task Free(string resource, Guid value)
    {
        if (_locks.TryGetValue(resource, out var held) && held.Id == value)
            _locks.TryRemove(KeyValuePair.Create(resource, held));
        return Task.CompletedTask;
    }

    public Task<bool> Update(string resource, Guid value)
    {
        while (_locks.TryGetValue(resource, out var held) && held.Id == value)
        {
            if (_locks.TryUpdate(resource, held with { LastUpdate = DateTime.UtcNow }, held))
                return Task.FromResult(true);
        }
        return Task.FromResult(false);
    }
}
