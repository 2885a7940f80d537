using System.Collections.Concurrent;

namespace Oblatia.AdminTools.DataModel.Common.UILib;

/// <summary>
/// Typed items a device keeps for the time of its context (AtDeviceContext.Items), by key.
/// </summary>
public class ItemsStore
{
    private readonly ConcurrentDictionary<string, object> _items = new();

    public void Clear() => _items.Clear();

    public void SetItem<T>(string key, T value) => _items[key] = value!;

    /// <summary>
    /// A missing key and a value of another type both give default.
    /// </summary>
    public T? GetItem<T>(string key) => _items.TryGetValue(key, out var value) && value is T typed ? typed : default;
}
