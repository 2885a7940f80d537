using System.Collections;
using System.Diagnostics.CodeAnalysis;

namespace Oblatia.Hes.Exchanger.Core.Abstractions;

/// <summary>
/// Libraries of one kind looked up by symbol. The indexer throws
/// <see cref="KeyNotFoundException"/> for a symbol the store does not hold.
/// </summary>
public abstract class LibraryStoreBase<T> : IEnumerable<KeyValuePair<string, T>> where T : class, ILibrary
{
    public T this[string symbol] =>
        TryGetValue(symbol, out var library) ? library : throw new KeyNotFoundException($"Library '{symbol}' is not loaded");

    public abstract bool TryGetValue(string symbol, [MaybeNullWhen(false)] out T library);

    public abstract IEnumerator<KeyValuePair<string, T>> GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
