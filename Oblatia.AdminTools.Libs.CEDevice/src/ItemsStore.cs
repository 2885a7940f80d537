/*
 * Keeps values of any type under string keys in a thread-safe dictionary; SetItem overwrites an
 * existing key.
 */
using System.Collections.Concurrent;

namespace Oblatia.AdminTools.Libs.CEDevice;

public class ItemsStore
{
    private readonly ConcurrentDictionary<string, object> _items = new();

    public void Clear()
    {
        _items.Clear();
    }

    public void SetItem<T>(string key, T value)
    {
        _items[key] = value;
    }

    public T? GetItem<T>(string key)
    {
        // Returns default both when the key is missing and when the stored value is not a T.
        return _items.TryGetValue(key, out var value) && value is T typedValue ? typedValue : default;
    }

    public override string ToString()
    {
        return string.Join(Environment.NewLine, _items.Select(kvp => $"{kvp.Key}: {kvp.Value}"));
    }
}
