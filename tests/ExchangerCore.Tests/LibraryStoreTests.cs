using System.Globalization;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace ExchangerCore.Tests;

public class LibraryStoreTests
{
    [Fact]
    public void Wrap_replaces_every_library_under_its_symbol()
    {
        var store = new LibraryStore<IChannelLibrary>(new Dictionary<string, IChannelLibrary>
        {
            ["A"] = new Library("A"),
            ["B"] = new Library("B"),
        });

        // Wrap builds a new store under the same symbols. The original store keeps its own
        // entries.
        var wrapped = store.Wrap(x => new Library(x.Symbol, wraps: x));

        Assert.Same(store["A"], ((Library)wrapped["A"]).Wraps);
        Assert.Same(store["B"], ((Library)wrapped["B"]).Wraps);
        Assert.Equal(["A", "B"], wrapped.Select(x => x.Key).Order());
        // A symbol absent from the original throws on the indexer and gives false from
        // TryGetValue.
        Assert.Throws<KeyNotFoundException>(() => wrapped["C"]);
        Assert.False(wrapped.TryGetValue("C", out _));
    }

    [Fact]
    public void Cached_proxy_hands_out_the_instances_it_holds_by_their_symbol()
    {
        var channel = new Library("CHAN_SESSION");
        // Typed as the base store, so lookups go through the base type's indexer.
        LibraryStoreBase<IChannelLibrary> store = new CachedLibraryStoreProxy<IChannelLibrary>(channel);

        Assert.Same(channel, store["CHAN_SESSION"]);
        // Repeated lookups return the held instance. None is created per call.
        Assert.Same(channel, store["CHAN_SESSION"]);
        // Any symbol other than the held library's throws.
        Assert.Throws<KeyNotFoundException>(() => store["CHAN_OTHER"]);
    }

    private sealed class Library(string symbol, IChannelLibrary? wraps = null) : IChannelLibrary
    {
        public IChannelLibrary? Wraps => wraps;
        public string Symbol => symbol;
        public string TagDesc => "";
        public CeVersion Version => new(1, 0, 0);
        public string Name => symbol;
        public string Description => "";
        public byte[] LibraryIcon => [];
        public IReadOnlyDictionary<string, Setting> Settings { get; } = new Dictionary<string, Setting>();
        public SettingsForm Form => new();
        public Runtime Runtime { get; set; } = null!;
        public void SetCulture(CultureInfo cultureInfo) { }
        public IChannelFactory GetChannelFactory() => throw new NotSupportedException();
    }
}
