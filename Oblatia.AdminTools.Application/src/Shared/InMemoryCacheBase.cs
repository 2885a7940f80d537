/*
 * A concurrent dictionary that subclasses can also reach directly. Remove and SetValue are virtual
 * so subclasses can add behaviour.
 */
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;

namespace Oblatia.AdminTools.Application.Shared;

public abstract class InMemoryCacheBase<TKey, TEntity>
{
	public IEnumerable<TEntity> Values => _store.Values;

	public IEnumerable<KeyValuePair<TKey, TEntity>> AsEnumerable()
	{
		return _store;
	}

	public bool TryGetValue(TKey key, [MaybeNullWhen(false)] out TEntity val)
	{
		return _store.TryGetValue(key, out val);
	}

	public virtual void Remove(TKey key)
	{
		// Removing a key that is absent does nothing and does not throw.
		_store.TryRemove(key, out _);
	}

	public virtual void SetValue(TKey key, TEntity val)
	{
		// Indexer assignment adds the key or replaces its existing value.
		_store[key] = val;
	}

	protected readonly ConcurrentDictionary<TKey, TEntity> _store = new();
}
