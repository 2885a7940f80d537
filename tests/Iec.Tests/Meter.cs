/*
 * Runs a responder on a free loopback port and opens a device session to it. It loads the channel,
 * protocol and device libraries from their build output folders and fills the configuration with
 * each library's default settings, which the Ce100 and Ce901 factories then partly overwrite.
 * InitAsync creates the channel once and keeps it, while each call builds a new Device that
 * reaches that channel through SessionChannelLibrary; OpenAsync adds StartSession. DisposeAsync
 * closes the channel and cancels the host's token.
 */
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using MeterStandIn;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Loader;
using Oblatia.Hes.Exchanger.Core.Model;

namespace Iec.Tests;

/// <summary>
/// A meter stand-in on 127.0.0.1 and a device session to it, opened as DeviceSession.Open does: the
/// libraries loaded from their build folders, the channel connected, the device from its library's
/// factory, Init with the protocol store and the session's channel, then StartSession.
/// </summary>
internal sealed class Meter : IAsyncDisposable
{
    /// <summary>
    /// Cancelled in DisposeAsync to stop the TcpHost started in the constructor.
    /// </summary>
    private readonly CancellationTokenSource _stop = new();
    private readonly IChannelLibrary _tcp;
    private readonly LibraryStore<IProtocolLibrary> _protocols;
    private readonly Dictionary<string, IDeviceLibrary> _devices;
    /// <summary>
    /// Created by the first InitAsync and kept for the Meter's life, so a reopen after
    /// CompleteSession or after a refused sign-on uses the same connection.
    /// </summary>
    private Channel? _channel;

    private Meter(IResponder responder, string deviceFolder, string device, string protocolFolder, string protocol, string map)
    {
        // Port 0 asks the OS for a free loopback port. The probe listener is disposed, which frees
        // that number for the host to bind.
        int port;
        using (var probe = new TcpListener(IPAddress.Loopback, 0))
        {
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
        }
        // The host task is not awaited; it runs in the background until _stop is cancelled.
        _ = new TcpHost(new IPEndPoint(IPAddress.Loopback, port), responder).RunAsync(_stop.Token);

        // Loads the channel drivers from the TCP build folder and keeps the one keyed
        // CHAN_TYPE_TCP; the dictionary indexer throws if that key is absent.
        _tcp = LibraryLoader.LoadDrivers<IChannelLibrary>(Folder("Oblatia.Hes.Exchanger.Drivers.TCP"), Runtime)["CHAN_TYPE_TCP"];
        // Protocol drivers are wrapped in a LibraryStore, which is the form Device.Init takes them
        // in.
        _protocols = new(LibraryLoader.LoadDrivers<IProtocolLibrary>(Folder(protocolFolder), Runtime));
        _devices = LibraryLoader.LoadDrivers<IDeviceLibrary>(Folder(deviceFolder), Runtime);
        // Every channel and protocol setting starts at its library default; the factories and the
        // tests then overwrite single keys.
        Config = new DeviceConfiguration
        {
            DeviceLibrary = device,
            ChannelSymbol = "CHAN_TYPE_TCP",
            ChannelConfig = Defaults(_tcp),
            ProtocolSymbol = protocol,
            ProtocolConfig = Defaults(_protocols[protocol]),
            ProtocolMapSymbol = map,
        };
        // Points the channel at the host started above.
        Config.ChannelConfig["CHAN_TYPE_TCP_OP_IP_ADDRESS"] = "127.0.0.1";
        Config.ChannelConfig["CHAN_TYPE_TCP_OP_IP_PORT"] = port.ToString();
    }

    /// <summary>A CE100 over IEC 62056-21, with the address and password the UI library puts in.</summary>
    public static Meter Ce100(string address = "1231231", string password = "1231231", IResponder? responder = null)
    {
        // An empty map symbol is passed here, while the Ce901 factory names a map.
        var meter = new Meter(responder ?? IecResponder.Ce100(), "Oblatia.Hes.Exchanger.Drivers.CE100", "DL_CE_100",
            "Oblatia.Hes.Exchanger.Drivers.Iec62056_21", "PROTO_IEC_62056_21", "");
        meter.Config.ProtocolConfig["IEC_ADDRESS_DEVICE"] = address;
        meter.Config.ProtocolConfig["IEC_PASSWORD_DEVICE"] = password;
        // A 3-second answer timeout keeps short the tests that get no reply, such as the
        // wrong-address one.
        meter.Config.ProtocolConfig["IEC_TIMEOUT_ANSWER"] = "00:00:03";
        return meter;
    }

    /// <summary>A CE901 over the IEC text protocol, with the password the UI library puts in.</summary>
    public static Meter Ce901(string password = "123456", IResponder? responder = null)
    {
        var meter = new Meter(responder ?? IecResponder.Ce901(), "Oblatia.Hes.Exchanger.Drivers.CE901", "DL_CE_901",
            "Oblatia.Hes.Exchanger.Drivers.Iec", "PROTO_IEC", "PROTO_MAP_CE901_V1");
        // Only the password is set; address and timeout stay at the protocol library's defaults.
        meter.Config.ProtocolConfig["IEC_PASSWORD"] = password;
        return meter;
    }

    /// <summary>
    /// The initializer runs before the constructor body, so every LoadDrivers call there gets this
    /// runtime, and its Log gathers messages from all the loaded libraries.
    /// </summary>
    public TestRuntime Runtime { get; } = new();

    public DeviceConfiguration Config { get; }

    /// <summary>
    /// Replaced by each InitAsync; it is null until the first call.
    /// </summary>
    public Device Device { get; private set; } = null!;

    /// <summary>Creates and initializes the device; true when its session opened.</summary>
    public async Task<bool> OpenAsync()
    {
        // Device is created inside InitAsync, so it must run before StartSession.
        await InitAsync();
        return await Device.StartSession();
    }

    public async Task InitAsync()
    {
        // ??= creates the channel only once per Meter. Later calls keep the existing channel even
        // if ChannelConfig has changed since.
        _channel ??= _tcp.GetChannelFactory().CreateChannel(Config.ChannelConfig);
        // Only a closed channel is reopened, and a failed Open fails the test at this line.
        if (!_channel.IsOpen)
            Assert.True(_channel.Open());
        // A new device on every call, so nothing from an earlier session's device carries into the
        // next.
        Device = _devices[Config.DeviceLibrary].GetDeviceFactory().CreateDevice();
        // The channel store wraps SessionChannelLibrary, so a device asking for a channel gets
        // this open one instead of a new connection.
        await Device.Init(Config, _protocols, new CachedLibraryStoreProxy<IChannelLibrary>(new SessionChannelLibrary(_tcp, _channel)));
    }

    /// <summary>Calls an exported function as the session's Invoke does.</summary>
    public Task Invoke(string function) => (Task)Device.Exports[function].DynamicInvoke(CancellationToken.None)!;

    /// <summary>
    /// Defaults are turned into strings with the invariant culture; a null default becomes an empty
    /// string.
    /// </summary>
    private static Dictionary<string, string> Defaults(IHasSettings library) =>
        library.Settings.ToDictionary(x => x.Key, x => Convert.ToString(x.Value.DefaultValue, CultureInfo.InvariantCulture) ?? "");

    /// <summary>
    /// The folder is the repository root, then the library folder, then the output subpath, with
    /// root and subpath taken from assembly metadata.
    /// </summary>
    private static string Folder(string folder) => Path.Combine(Metadata("RepositoryRoot"), folder, Metadata("LibraryOutput"));

    /// <summary>
    /// Single throws if the key is missing from the test assembly's metadata or appears there
    /// twice.
    /// </summary>
    private static string Metadata(string key)
        => typeof(Meter).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().Single(x => x.Key == key).Value!;

    /// <summary>
    /// The channel is closed before the host is stopped. Nothing is awaited, so the host task may
    /// still be ending when this returns.
    /// </summary>
    public ValueTask DisposeAsync()
    {
        _channel?.Close();
        _stop.Cancel();
        return ValueTask.CompletedTask;
    }

    /// <summary>
    /// The channel library as the session hands it to a device: its factory gives the session's
    /// channel, connected already.
    /// </summary>
    private sealed class SessionChannelLibrary(IChannelLibrary library, Channel channel) : IChannelLibrary, IChannelFactory
    {
        public string Symbol => library.Symbol;
        public string TagDesc => library.TagDesc;
        public CeVersion Version => library.Version;
        public string Name => library.Name;
        public string Description => library.Description;
        public byte[] LibraryIcon => library.LibraryIcon;
        public IReadOnlyDictionary<string, Setting> Settings => library.Settings;
        public SettingsForm Form => library.Form;
        /// <summary>
        /// The setter passes through to the wrapped library, so setting Runtime here sets it there.
        /// </summary>
        public Runtime Runtime { get => library.Runtime; set => library.Runtime = value; }
        public void SetCulture(CultureInfo cultureInfo) => library.SetCulture(cultureInfo);
        /// <summary>
        /// Returns itself as the factory, so the device reaches the CreateChannel below.
        /// </summary>
        public IChannelFactory GetChannelFactory() => this;
        /// <summary>
        /// Ignores the settings and returns the session's one channel, already open.
        /// </summary>
        public Channel CreateChannel(Dictionary<string, string> commChannelSettings) => channel;
        /// <summary>
        /// Identifiers still come from the wrapped library's own factory.
        /// </summary>
        public string CreateIdentifier(Dictionary<string, string> commChannelSettings) => library.GetChannelFactory().CreateIdentifier(commChannelSettings);
    }
}

/// <summary>
/// A meter whose replies reach the line in two pieces, the second 300 ms after the first, as a
/// serial link may deliver them.
/// </summary>
internal sealed class SplitReplies(IResponder responder) : IResponder
{
    /// <summary>
    /// The wrapped responder gets a Line over the connection stream, so only the way its writes go
    /// out changes.
    /// </summary>
    public Task RunAsync(Stream stream, string peer, CancellationToken cancellationToken)
        => responder.RunAsync(new Line(stream), peer, cancellationToken);

    private sealed class Line(Stream stream) : Stream
    {
        public override async ValueTask WriteAsync(ReadOnlyMemory<byte> buffer, CancellationToken cancellationToken = default)
        {
            // Half of the reply, rounded down: a 7-byte reply goes out as 3 bytes and then 4.
            await stream.WriteAsync(buffer[..(buffer.Length / 2)], cancellationToken);
            // The flush sends the first half out before the pause, so the reader sees a partial
            // reply first.
            await stream.FlushAsync(cancellationToken);
            // The delay observes the token, so cancelling the host ends a pending split write with
            // an exception.
            await Task.Delay(300, cancellationToken);
            await stream.WriteAsync(buffer[(buffer.Length / 2)..], cancellationToken);
        }

        /// <summary>
        /// Reads pass straight through. The synchronous Write below is not split either; only
        /// WriteAsync splits.
        /// </summary>
        public override ValueTask<int> ReadAsync(Memory<byte> buffer, CancellationToken cancellationToken = default)
            => stream.ReadAsync(buffer, cancellationToken);
        public override int Read(byte[] buffer, int offset, int count) => stream.Read(buffer, offset, count);
        public override void Write(byte[] buffer, int offset, int count) => stream.Write(buffer, offset, count);
        public override void Flush() => stream.Flush();
        public override bool CanRead => true;
        public override bool CanWrite => true;
        public override bool CanSeek => false;
        /// <summary>
        /// The stream cannot seek, so length and position throw NotSupportedException.
        /// </summary>
        public override long Length => throw new NotSupportedException();
        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
    }
}
