using System.Globalization;
using System.Net;
using System.Reflection;
using MeterStandIn;
using MeterStandIn.Dlms;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Loader;
using Oblatia.Hes.Exchanger.Core.Model;

namespace Dlms.Tests;

/// <summary>
/// A DLMS meter stand-in of one type on 127.0.0.1 and a device session to it, opened as DeviceSession.Open
/// does: the libraries loaded from their build folders, the channel connected, the device from its
/// library's factory, Init with the protocol store and the session's channel, then StartSession.
/// </summary>
internal sealed class Meter : IAsyncDisposable
{
    /// <summary>Device type -> driver folder and library symbol.</summary>
    public static readonly Dictionary<string, (string Folder, string Library)> Types = new()
    {
        ["CE207"] = ("Oblatia.Hes.Exchanger.Drivers.CE207", "DL_CE_207"),
        ["CE208"] = ("Oblatia.Hes.Exchanger.Drivers.CE208", "DL_CE_208"),
        ["CE210"] = ("Oblatia.Hes.Exchanger.Drivers.CE210", "DL_CE_210"),
        ["CE307"] = ("Oblatia.Hes.Exchanger.Drivers.CE307", "DL_CE_307"),
        ["CE308"] = ("Oblatia.Hes.Exchanger.Drivers.CE308", "DL_CE_308"),
        ["CE401"] = ("Oblatia.Hes.Exchanger.Drivers.CE401", "DL_CE_401"),
    };

    /// <summary>
    /// Loaded on the first OpenAsync or constructor call and kept for the rest of the run.
    /// </summary>
    private static readonly Lazy<(IChannelLibrary Tcp, LibraryStore<IProtocolLibrary> Protocols, Dictionary<string, IDeviceLibrary> Devices)> Libraries = new(() =>
    {
        // Used only while loading; each Meter later sets its own runtime on the libraries it uses.
        var runtime = new TestRuntime();
        var devices = new Dictionary<string, IDeviceLibrary>();
        // Device symbols found in several folders keep the library loaded first, since TryAdd
        // leaves an existing entry alone.
        foreach (var (folder, _) in Types.Values)
            foreach (var (symbol, library) in LibraryLoader.LoadDrivers<IDeviceLibrary>(Folder(folder), runtime))
                devices.TryAdd(symbol, library);
        return (LibraryLoader.LoadDrivers<IChannelLibrary>(Folder("Oblatia.Hes.Exchanger.Drivers.TCP"), runtime)["CHAN_TYPE_TCP"],
            new(LibraryLoader.LoadDrivers<IProtocolLibrary>(Folder("Oblatia.Hes.Exchanger.Drivers.Dlms"), runtime)), devices);
    });

    private readonly DlmsMeterResponder _responder = new();
    private Channel? _channel;

    public Meter(string type)
    {
        // The responder's objects are filled for this type before it starts listening.
        DlmsResponder.Fill(_responder.Objects, type);
        // Port 0 lets the system pick a free port, read back from Port for the channel settings.
        _responder.Start(IPAddress.Loopback, 0);
        var (tcp, protocols, _) = Libraries.Value;
        // The libraries are shared, so this points their logs at this meter's runtime.
        tcp.Runtime = Runtime;
        protocols["PROTO_DLMS"].Runtime = Runtime;
        // The map symbol follows the type, for example CE207 gives PROTO_MAP_SPODES_CE207_V1.
        Config = new DeviceConfiguration
        {
            DeviceLibrary = Types[type].Library,
            ChannelSymbol = "CHAN_TYPE_TCP",
            ChannelConfig = Defaults(tcp),
            ProtocolSymbol = "PROTO_DLMS",
            ProtocolConfig = Defaults(protocols["PROTO_DLMS"]),
            ProtocolMapSymbol = $"PROTO_MAP_SPODES_{type}_V1",
        };
        // The loopback address and the responder's port override the TCP library's defaults.
        Config.ChannelConfig["CHAN_TYPE_TCP_OP_IP_ADDRESS"] = "127.0.0.1";
        Config.ChannelConfig["CHAN_TYPE_TCP_OP_IP_PORT"] = _responder.Port.ToString();
    }

    public TestRuntime Runtime { get; } = new();

    public DlmsMeterResponder Responder => _responder;

    public DeviceConfiguration Config { get; }

    /// <summary>
    /// Null until OpenAsync runs, which DisposeAsync checks for.
    /// </summary>
    public Device Device { get; private set; } = null!;

    /// <summary>Creates and initializes the device; true when its session opened.</summary>
    public async Task<bool> OpenAsync()
    {
        var (tcp, protocols, devices) = Libraries.Value;
        // The channel is created once and kept across repeated OpenAsync calls; it is only
        // reopened when closed.
        _channel ??= tcp.GetChannelFactory().CreateChannel(Config.ChannelConfig);
        if (!_channel.IsOpen)
            Assert.True(_channel.Open());
        var library = devices[Config.DeviceLibrary];
        library.Runtime = Runtime;
        Device = library.GetDeviceFactory().CreateDevice();
        // The channel store holds only the wrapper below, so the device gets the channel already
        // opened here instead of connecting on its own.
        await Device.Init(Config, protocols, new CachedLibraryStoreProxy<IChannelLibrary>(new SessionChannelLibrary(tcp, _channel)));
        return await Device.StartSession();
    }

    /// <summary>
    /// Each setting's default as invariant-culture text; a null default becomes an empty string.
    /// </summary>
    private static Dictionary<string, string> Defaults(IHasSettings library) =>
        library.Settings.ToDictionary(x => x.Key, x => Convert.ToString(x.Value.DefaultValue, CultureInfo.InvariantCulture) ?? "");

    private static string Folder(string folder) => Path.Combine(Metadata("RepositoryRoot"), folder, Metadata("LibraryOutput"));

    /// <summary>
    /// Single throws when the key is missing or listed twice among the assembly's metadata.
    /// </summary>
    internal static string Metadata(string key)
        => typeof(Meter).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().Single(x => x.Key == key).Value!;

    public async ValueTask DisposeAsync()
    {
        // Completed only when OpenAsync created a device.
        if (Device != null)
            await Device.CompleteSession();
        _channel?.Close();
        _responder.Stop();
    }

    /// <summary>
    /// The channel library as the session hands it to a device: its factory gives the session's
    /// channel, connected already.
    /// </summary>
    private sealed class SessionChannelLibrary(IChannelLibrary library, Channel channel) : IChannelLibrary, IChannelFactory
    {
        /// <summary>
        /// These members forward to the wrapped library unchanged.
        /// </summary>
        public string Symbol => library.Symbol;
        public string TagDesc => library.TagDesc;
        public CeVersion Version => library.Version;
        public string Name => library.Name;
        public string Description => library.Description;
        public byte[] LibraryIcon => library.LibraryIcon;
        public IReadOnlyDictionary<string, Setting> Settings => library.Settings;
        public SettingsForm Form => library.Form;
        public Runtime Runtime { get => library.Runtime; set => library.Runtime = value; }
        public void SetCulture(CultureInfo cultureInfo) => library.SetCulture(cultureInfo);
        public IChannelFactory GetChannelFactory() => this;
        /// <summary>
        /// The settings are ignored; every call returns the one session channel.
        /// </summary>
        public Channel CreateChannel(Dictionary<string, string> commChannelSettings) => channel;
        /// <summary>
        /// Identifiers still come from the wrapped library's own factory.
        /// </summary>
        public string CreateIdentifier(Dictionary<string, string> commChannelSettings) => library.GetChannelFactory().CreateIdentifier(commChannelSettings);
    }
}
