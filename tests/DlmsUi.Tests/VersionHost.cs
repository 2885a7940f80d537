using System.Globalization;
using System.Net;
using System.Reflection;
using MeterStandIn;
using Microsoft.Extensions.DependencyInjection;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Loader;

namespace DlmsUi.Tests;

/// <summary>
/// A device of one version of a UI library, added as DeviceService adds it in the window: the
/// library's defaults for that version (protocol and its settings, map, session data) unless the user
/// picks another protocol of the library's list, on a TCP channel to a meter stand-in on 127.0.0.1; the
/// libraries loaded from their build folders as the program loads ATLIBS/*.
/// </summary>
internal sealed class VersionHost : IAsyncDisposable
{
    /// <summary>
    /// DLMS device -> its UI library folder and the stand-in's meter type, which also picks the driver (a CE310 is
    /// polled by the CE308 driver, so its stand-in is a CE308; the CE208's own library also holds the SPODES v2 version).
    /// </summary>
    public static readonly Dictionary<string, (string Folder, string MeterType)> Folders = new()
    {
        ["CE207"] = ("Oblatia.AdminTools.Libs.CE207", "CE207"),
        ["CE208"] = ("Oblatia.AdminTools.Libs.CE208", "CE208"),
        ["CE210"] = ("Oblatia.AdminTools.Libs.CE210", "CE210"),
        ["CE307"] = ("Oblatia.AdminTools.Libs.CE307", "CE307"),
        ["CE308"] = ("Oblatia.AdminTools.Libs.CE308", "CE308"),
        ["CE310"] = ("Oblatia.AdminTools.Libs.CE310", "CE308"),
        ["CE401"] = ("Oblatia.AdminTools.Libs.CE401", "CE401"),
    };

    private readonly CancellationTokenSource _stop = new();
    private readonly IResponder _responder;
    private readonly DeviceVersion _version;

    public VersionHost(string uiFolder, string uiSymbol, string versionSymbol, IResponder responder,
        string deviceFolder, string protocolFolder, string? protocolSymbol = null)
    {
        _responder = responder;
        using (var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0))
        {
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
        }
        _ = new TcpHost(new IPEndPoint(IPAddress.Loopback, Port), responder).RunAsync(_stop.Token);

        var services = new ServiceCollection().AddSingleton<ICoreClient, NoClient>().BuildServiceProvider();
        Library = Load<AtLibraryUI>(uiFolder, services)[uiSymbol];
        _version = Library.DeviceLibraryFs.DevVersions.Single(x => x.Symbol == versionSymbol);
        var channels = Load<IChannelLibrary>("Oblatia.Hes.Exchanger.Drivers.TCP");
        var protocols = new LibraryStore<IProtocolLibrary>(Load<IProtocolLibrary>(protocolFolder));
        var devices = new LibraryStore<IDeviceLibrary>(Load<IDeviceLibrary>(deviceFolder));

        Library.GetDefaultProtocolSettings(_version, out var defaults);
        protocolSymbol ??= defaults!.LibrarySymbol;
        Assert.Contains(protocolSymbol, Library.DeviceLibraryFs.ExchProtocolsIds);
        var config = new Oblatia.Hes.Exchanger.Core.Model.DeviceConfiguration
        {
            DeviceLibrary = Library.HesDeviceLibSymbol,
            ProtocolMapSymbol = Library.GetProtocolMap(_version),
            ChannelSymbol = "CHAN_TYPE_TCP",
            ChannelConfig = Defaults(channels["CHAN_TYPE_TCP"], new Dictionary<string, string>()),
            ProtocolSymbol = protocolSymbol,
            ProtocolConfig = Defaults(protocols[protocolSymbol], defaults!.LibrarySymbol == protocolSymbol ? defaults.Settings : new Dictionary<string, string>()),
        };
        config.ChannelConfig["CHAN_TYPE_TCP_OP_IP_ADDRESS"] = "127.0.0.1";
        config.ChannelConfig["CHAN_TYPE_TCP_OP_IP_PORT"] = Port.ToString();
        Session = new Session(Runtime, config, devices, protocols, channels["CHAN_TYPE_TCP"]);
    }

    /// <summary>The DLMS device's library in its SPODES version (e.g. "v4") on a TCP channel to the stand-in; not yet opened.</summary>
    public static VersionHost Dlms(string device, DlmsResponder stand, string spodes = "v4")
    {
        var (folder, type) = Folders[device];
        return new VersionHost(folder, $"DL_UI_{device}", $"{device} (SPODES {spodes})", stand, Host.Drivers[type].Folder, "Oblatia.Hes.Exchanger.Drivers.Dlms");
    }

    /// <summary>The DLMS device's library on a new stand-in of the device's meter type; not yet opened.</summary>
    public static VersionHost Dlms(string device, out DlmsResponder stand, string spodes = "v4")
        => Dlms(device, stand = new DlmsResponder(Folders[device].MeterType), spodes);

    /// <summary>
    /// The DLMS device's library in its SPODES version with the device's session opened, on the stand-in the caller
    /// set up or a new one of the device's meter type.
    /// </summary>
    public static async Task<(VersionHost Host, UiDevice Meter, DlmsResponder Stand)> OpenDlms(string device, string spodes = "v4", DlmsResponder? stand = null)
    {
        stand ??= new DlmsResponder(Folders[device].MeterType);
        var host = Dlms(device, stand, spodes);
        return (host, await host.Open(), stand);
    }

    /// <summary>
    /// <see cref="OpenDlms(string, string, DlmsResponder?)"/> for test data that name the library folder, the version
    /// symbol (e.g. "CE208 (SPODES v2)") and the stand-in's meter type, on a stand-in that reports that SPODES version.
    /// </summary>
    public static async Task<(VersionHost Host, UiDevice Meter, DlmsResponder Stand)> OpenDlms(string folder, string device, string version, string type)
    {
        var stand = DlmsStand(type, version[(version.LastIndexOf(' ') + 1)..^1]);
        var host = new VersionHost(folder, $"DL_UI_{device}", version, stand, Host.Drivers[type].Folder, "Oblatia.Hes.Exchanger.Drivers.Dlms");
        return (host, await host.Open(), stand);
    }

    /// <summary>
    /// A stand-in of the meter type that reports the SPODES version (e.g. "v2") in 0.0.96.1.6.255: the driver narrows
    /// its map to the version the meter reports.
    /// </summary>
    public static DlmsResponder DlmsStand(string meterType, string spodes)
    {
        var stand = new DlmsResponder(meterType);
        stand.Meter.Objects.Find("0.0.96.1.6.255").Set(2, spodes.TrimStart('v') + ".0", Gurux.DLMS.Enums.DataType.OctetString);
        return stand;
    }

    public int Port { get; }

    public TestRuntime Runtime { get; } = new();

    public AtLibraryUI Library { get; }

    public Session Session { get; }

    /// <summary>The library's device for the version, with the library's default session data.</summary>
    public UiDevice CreateDevice()
    {
        var device = Library.CreateDevice(_version, Runtime);
        device.DeviceData.Session = Library.GetDefaultSessionData(_version);
        return new UiDevice(device, Session);
    }

    /// <summary>The library's device with its session opened.</summary>
    public async Task<UiDevice> Open()
    {
        var meter = CreateDevice();
        Assert.Equal(ResultCode.Ok, (await meter.OpenSession()).ResultCode);
        return meter;
    }

    private Dictionary<string, T> Load<T>(string folder, IServiceProvider? services = null) where T : class
        => LibraryLoader.LoadDrivers<T>(Path.Combine(Metadata("RepositoryRoot"), folder, Metadata("LibraryOutput")), Runtime, services, desearilizeIfNotFoundFile: true);

    private static Dictionary<string, string> Defaults(IHasSettings library, IReadOnlyDictionary<string, string> values)
    {
        var settings = library.Settings.ToDictionary(x => x.Key, x => Convert.ToString(x.Value.DefaultValue, CultureInfo.InvariantCulture) ?? "");
        foreach (var (key, value) in values)
            settings[key] = value;
        return settings;
    }

    private static string Metadata(string key)
        => typeof(VersionHost).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().Single(x => x.Key == key).Value!;

    public async ValueTask DisposeAsync()
    {
        await Session.Close();
        _stop.Cancel();
        (_responder as DlmsResponder)?.Meter.Stop();
    }

    private sealed class NoClient : ICoreClient
    {
        public void Emit<T>(object source, T @event) where T : IAtEvent { }
        public Task Send<TRequest>(TRequest request, CancellationToken canellation = default) where TRequest : IRequest => Task.CompletedTask;
        public Task<TResponse> Send<TRequest, TResponse>(TRequest request, CancellationToken canellation = default) where TRequest : IRequest<TResponse>
            => Task.FromResult<TResponse>(default!);
    }
}
