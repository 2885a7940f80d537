/*
 * Holds entities in a thread-safe concurrent dictionary keyed by TKey, so derived caches can read,
 * overwrite and remove entries.
 */
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using Oblatia.AdminTools.Core.Abstractions;

namespace Oblatia.AdminTools.Application.Shared;

public abstract class AtCacheBase<TKey, TEntity> : ICoreServiceWithInit
{
    private readonly ConcurrentDictionary<TKey, TEntity> _store = new();
    
    public IEnumerable<TEntity> Values => _store.Values;

    public bool TryGetValue(TKey key, [MaybeNullWhen(returnValue: false)] out TEntity val)
    {
        return _store.TryGetValue(key, out val);
    }

    public void Remove(TKey key)
    {
        // Removing a key that is absent does nothing and throws nothing.
        _store.TryRemove(key, out _);
    }

    public void SetValue(TKey key, TEntity val)
    {
        // The indexer adds a new key or replaces the existing entry, so the last write wins.
        _store[key] = val;
    }
}
