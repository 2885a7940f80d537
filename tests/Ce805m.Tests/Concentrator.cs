using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using MeterStandIn;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Loader;
using Oblatia.Hes.Exchanger.Core.Model;

namespace Ce805m.Tests;

/// <summary>
/// A CE805M as a device session opens it: the libraries loaded from their build folders, the device
/// from its factory, Init with the protocol store and the channel store (a TCP channel to the
/// concentrator stand-in on 127.0.0.1). Each instance has a stand-in of its own; Connect gives
/// further devices on the same stand-in.
/// </summary>
internal sealed class Concentrator : IAsyncDisposable
{
    private readonly CancellationTokenSource _stop = new();
    private readonly List<Device> _devices = [];
    private readonly int _port;

    private Concentrator()
    {
        using (var probe = new TcpListener(IPAddress.Loopback, 0))
        {
            probe.Start();
            _port = ((IPEndPoint)probe.LocalEndpoint).Port;
        }
        _ = new TcpHost(new IPEndPoint(IPAddress.Loopback, _port), new BiSyncResponder()).RunAsync(_stop.Token);
    }

    public TestRuntime Runtime { get; } = new();

    public static Concentrator Start() => new();

    /// <summary>A device on the stand-in, initialised but with no session open.</summary>
    public async Task<Device> Connect(string user, string password)
    {
        var channels = new LibraryStore<IChannelLibrary>(LibraryLoader.LoadDrivers<IChannelLibrary>(Folder("Oblatia.Hes.Exchanger.Drivers.TCP"), Runtime));
        var protocols = new LibraryStore<IProtocolLibrary>(LibraryLoader.LoadDrivers<IProtocolLibrary>(Folder("Oblatia.Hes.Exchanger.Drivers.BiSync"), Runtime));
        var devices = LibraryLoader.LoadDrivers<IDeviceLibrary>(Folder("Oblatia.Hes.Exchanger.Driver.CE805M"), Runtime);
        var config = Configuration(channels, protocols, user, password);
        var device = devices[config.DeviceLibrary].GetDeviceFactory().CreateDevice();
        await device.Init(config, protocols, channels);
        _devices.Add(device);
        return device;
    }

    /// <summary>The device version found as a device session finds it: Init, TryDetectMap, CompleteSession.</summary>
    public async Task<string?> DetectMap()
    {
        var channels = new LibraryStore<IChannelLibrary>(LibraryLoader.LoadDrivers<IChannelLibrary>(Folder("Oblatia.Hes.Exchanger.Drivers.TCP"), Runtime));
        var protocols = new LibraryStore<IProtocolLibrary>(LibraryLoader.LoadDrivers<IProtocolLibrary>(Folder("Oblatia.Hes.Exchanger.Drivers.BiSync"), Runtime));
        var config = Configuration(channels, protocols, "admin", "12345678");
        var device = LibraryLoader.LoadDrivers<IDeviceLibrary>(Folder("Oblatia.Hes.Exchanger.Driver.CE805M"), Runtime)[config.DeviceLibrary]
            .GetDeviceFactory().CreateDevice();
        await device.Init(config, protocols, channels);
        try
        {
            return await device.TryDetectMap(config, protocols, channels);
        }
        finally
        {
            await device.CompleteSession();
        }
    }

    /// <summary>A device on the stand-in with its session open (logged in as the administrator).</summary>
    public async Task<Device> Open()
    {
        var device = await Connect("admin", "12345678");
        Assert.True(await device.StartSession(), string.Join("\n", Runtime.Log));
        return device;
    }

    public DeviceConfiguration Configuration(LibraryStoreBase<IChannelLibrary> channels, LibraryStoreBase<IProtocolLibrary> protocols,
        string user, string password)
    {
        var config = new DeviceConfiguration
        {
            DeviceLibrary = "DL_CE_805M",
            ChannelSymbol = "CHAN_TYPE_TCP",
            ChannelConfig = Defaults(channels["CHAN_TYPE_TCP"]),
            ProtocolSymbol = "PROTO_BISYNC",
            ProtocolConfig = Defaults(protocols["PROTO_BISYNC"]),
        };
        config.ChannelConfig["CHAN_TYPE_TCP_OP_IP_ADDRESS"] = "127.0.0.1";
        config.ChannelConfig["CHAN_TYPE_TCP_OP_IP_PORT"] = _port.ToString(CultureInfo.InvariantCulture);
        config.ProtocolConfig["BISYNC_USER_NAME"] = user;
        config.ProtocolConfig["BISYNC_PASSWORD"] = password;
        return config;
    }

    /// <summary>The stand-in's time zone: the host's offset now.</summary>
    public static TimeSpan Zone => TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow);

    /// <summary>Calls an exported function as the session's Invoke does.</summary>
    public static T Invoke<T>(Device device, string function, params object?[] args) => (T)device.Exports[function].DynamicInvoke(args)!;

    public static async Task<List<T>> Items<T>(IAsyncEnumerable<T> sequence)
    {
        var items = new List<T>();
        await foreach (var item in sequence)
            items.Add(item);
        return items;
    }

    private static Dictionary<string, string> Defaults(IHasSettings library) =>
        library.Settings.ToDictionary(x => x.Key, x => Convert.ToString(x.Value.DefaultValue, CultureInfo.InvariantCulture) ?? "");

    private static string Folder(string folder) => Path.Combine(Metadata("RepositoryRoot"), folder, Metadata("LibraryOutput"));

    private static string Metadata(string key)
        => typeof(Concentrator).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().Single(x => x.Key == key).Value!;

    public async ValueTask DisposeAsync()
    {
        foreach (var device in _devices)
            await device.CompleteSession();
        _stop.Cancel();
    }
}
