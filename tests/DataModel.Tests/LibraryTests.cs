using System.Globalization;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.Core.Extensions;
using Oblatia.AdminTools.Core.Shared;
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace DataModel.Tests;

public class LibraryTests
{
    [Fact]
    public void Channel_library_is_listed_as_a_comm_channel()
    {
        // The symbol and the name become the entry's symbol and caption; a null icon gives a null
        // Image.
        var fs = new ChannelLibrary().ToAtDirectoryLibraryFs();

        Assert.Equal(LibraryType.CommChannel, fs.LibraryType);
        Assert.Equal("CHAN_TYPE_TEST", fs.Symbol);
        Assert.Equal("Test channel", fs.Caption);
        Assert.Null(fs.Image);
    }

    [Fact]
    public void Store_of_a_library_kind_is_found_by_its_interface_only()
    {
        IAdminToolsLibraryStore store = new StubLibraryStore();

        // Lookup is by the library's interface type.
        Assert.Same(store.Channels, store.GetStoreOf<IChannelLibrary>());
        Assert.Same(store.Protocols, store.GetStoreOf<IProtocolLibrary>());
        // A concrete library class does not match, so the result is null.
        Assert.Null(store.GetStoreOf<ChannelLibrary>());
    }

    private sealed class ChannelLibrary : IChannelLibrary
    {
        public string Symbol => "CHAN_TYPE_TEST";
        public string TagDesc => "TEST";
        /// <summary>
        /// Members these tests do not read return null or throw, so reading one fails the test.
        /// </summary>
        public CeVersion Version => null!;
        public string Name => "Test channel";
        public string Description => "";
        public byte[] LibraryIcon => null!;
        public IReadOnlyDictionary<string, Setting> Settings { get; } = new Dictionary<string, Setting>();
        public SettingsForm Form => null!;
        public Runtime Runtime { get; set; } = null!;
        public void SetCulture(CultureInfo cultureInfo) { }
        public IChannelFactory GetChannelFactory() => throw new NotSupportedException();
    }
}
