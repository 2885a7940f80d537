using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using MeterStandIn;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Loader;
using Oblatia.Hes.Exchanger.Core.Model;

namespace Cco.Tests;

/// <summary>
/// A CE841 device as a device session opens it: the libraries loaded from their build folders,
/// the device from its factory, Init with the protocol and channel stores (a TCP channel to the
/// coordinator stand-in on 127.0.0.1), then StartSession.
/// </summary>
internal sealed class Coordinator : IAsyncDisposable
{
    private readonly CancellationTokenSource _stop = new();

    public TestRuntime Runtime { get; } = new();
    public Device Device { get; private set; } = null!;

    public static async Task<Coordinator> OpenAsync()
    {
        var coordinator = new Coordinator();
        // The probe only finds a free loopback port and is disposed before TcpHost binds that same
        // port.
        int port;
        using (var probe = new TcpListener(IPAddress.Loopback, 0))
        {
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
        }
        // This is not awaited: the host runs until _stop is cancelled.
        _ = new TcpHost(new IPEndPoint(IPAddress.Loopback, port), new CcoResponder()).RunAsync(coordinator._stop.Token);

        var runtime = coordinator.Runtime;
        var channels = new LibraryStore<IChannelLibrary>(LibraryLoader.LoadDrivers<IChannelLibrary>(Folder("Oblatia.Hes.Exchanger.Drivers.TCP"), runtime));
        var protocols = new LibraryStore<IProtocolLibrary>(LibraryLoader.LoadDrivers<IProtocolLibrary>(Folder("Oblatia.Hes.Exchanger.Drivers.CCO_376._2"), runtime));
        var devices = LibraryLoader.LoadDrivers<IDeviceLibrary>(Folder("Oblatia.Hes.Exchanger.Drivers.CE841"), runtime);

        // Channel and protocol settings start from each library's defaults, and only the address
        // and port are overridden.
        var config = new DeviceConfiguration
        {
            DeviceLibrary = "DL_CE_841",
            ChannelSymbol = "CHAN_TYPE_TCP",
            ChannelConfig = Defaults(channels["CHAN_TYPE_TCP"]),
            ProtocolSymbol = "PROTO_CCO_376.2",
            ProtocolConfig = Defaults(protocols["PROTO_CCO_376.2"]),
        };
        config.ChannelConfig["CHAN_TYPE_TCP_OP_IP_ADDRESS"] = "127.0.0.1";
        config.ChannelConfig["CHAN_TYPE_TCP_OP_IP_PORT"] = port.ToString();

        coordinator.Device = devices[config.DeviceLibrary].GetDeviceFactory().CreateDevice();
        await coordinator.Device.Init(config, protocols, channels);
        // On failure the assertion message carries the runtime log.
        Assert.True(await coordinator.Device.StartSession(), string.Join("\n", runtime.Log));
        return coordinator;
    }

    public Task<string?> Read(string state) => Device.ReadState(state);

    public Task<bool> Write(string state, object? value) => Device.WriteState(state, value!);

    /// <summary>Calls an exported function as the session's Invoke does.</summary>
    public Task Invoke(string function, params object?[] args) => (Task)Device.Exports[function].DynamicInvoke(args)!;

    /// <summary>
    /// The cast throws if the export's task has a different result type.
    /// </summary>
    public Task<T> Invoke<T>(string function, params object?[] args) => (Task<T>)Invoke(function, args);

    /// <summary>
    /// Invariant culture keeps default values free of locale formatting, and a null default becomes
    /// "".
    /// </summary>
    private static Dictionary<string, string> Defaults(IHasSettings library) =>
        library.Settings.ToDictionary(x => x.Key, x => Convert.ToString(x.Value.DefaultValue, CultureInfo.InvariantCulture) ?? "");

    private static string Folder(string folder) => Path.Combine(Metadata("RepositoryRoot"), folder, Metadata("LibraryOutput"));

    /// <summary>
    /// Single throws unless exactly one metadata entry has this key.
    /// </summary>
    private static string Metadata(string key)
        => typeof(Coordinator).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().Single(x => x.Key == key).Value!;

    public async ValueTask DisposeAsync()
    {
        await Device.CompleteSession();
        _stop.Cancel();
    }
}
