using System.Diagnostics.CodeAnalysis;

namespace Oblatia.Hes.Exchanger.Core.Abstractions;

/// <summary>
/// Store that holds library instances already made for one job (e.g. a channel library bound to
/// a session's open channel) and hands out exactly those instances by their symbol.
/// </summary>
public class CachedLibraryStoreProxy<T> : LibraryStoreBase<T> where T : class, ILibrary
{
    private readonly Dictionary<string, T> _libraries;

    public CachedLibraryStoreProxy(params T[] libraries)
    {
        _libraries = libraries.ToDictionary(x => x.Symbol);
    }

    public override bool TryGetValue(string symbol, [MaybeNullWhen(false)] out T library) =>
        _libraries.TryGetValue(symbol, out library);

    public override IEnumerator<KeyValuePair<string, T>> GetEnumerator() => _libraries.GetEnumerator();
}
