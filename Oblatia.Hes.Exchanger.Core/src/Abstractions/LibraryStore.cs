using System.Diagnostics.CodeAnalysis;

namespace Oblatia.Hes.Exchanger.Core.Abstractions;

/// <summary>
/// Store over libraries keyed by symbol, e.g. as <see cref="Loader.LibraryLoader.LoadDrivers{T}"/>
/// returns them.
/// </summary>
public class LibraryStore<T> : LibraryStoreBase<T> where T : class, ILibrary
{
    private readonly Dictionary<string, T> _libraries;

    public LibraryStore(IEnumerable<KeyValuePair<string, T>> libraries)
    {
        _libraries = new Dictionary<string, T>(libraries);
    }

    /// <summary>
    /// A new store with the same symbols, each library replaced by what the wrapper makes of it.
    /// </summary>
    public LibraryStore<T> Wrap(Func<T, T> wrapper) =>
        new(_libraries.Select(x => KeyValuePair.Create(x.Key, wrapper(x.Value))));

    public override bool TryGetValue(string symbol, [MaybeNullWhen(false)] out T library) =>
        _libraries.TryGetValue(symbol, out library);

    public override IEnumerator<KeyValuePair<string, T>> GetEnumerator() => _libraries.GetEnumerator();
}
