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
/// The program's side of a DLMS device UI job: the UI library loaded from its build folder as
/// LibraryStoreDefault loads ATLIBS/DEVICESUI, the DLMS drivers, protocol and TCP channel likewise, the
/// meter stand-in (mode dlms, the given type) on 127.0.0.1, and the device added on a TCP channel to it
/// with the library's default protocol settings, as a user adds it in the window.
/// </summary>
internal sealed class Host : IAsyncDisposable
{
    /// <summary>Meter type -> DLMS driver folder and library symbol.</summary>
    public static readonly Dictionary<string, (string Folder, string Library)> Drivers = new()
    {
        ["CE207"] = ("Oblatia.Hes.Exchanger.Drivers.CE207", "DL_CE_207"),
        ["CE208"] = ("Oblatia.Hes.Exchanger.Drivers.CE208", "DL_CE_208"),
        ["CE210"] = ("Oblatia.Hes.Exchanger.Drivers.CE210", "DL_CE_210"),
        ["CE307"] = ("Oblatia.Hes.Exchanger.Drivers.CE307", "DL_CE_307"),
        ["CE308"] = ("Oblatia.Hes.Exchanger.Drivers.CE308", "DL_CE_308"),
        ["CE401"] = ("Oblatia.Hes.Exchanger.Drivers.CE401", "DL_CE_401"),
    };

    private readonly CancellationTokenSource _stop = new();

    /// <param name="uiFolder">The UI library's build folder (relative to the repository), e.g. "Oblatia.AdminTools.Libs.CE208".</param>
    /// <param name="uiSymbol">The UI library's symbol, e.g. "DL_UI_CE208".</param>
    /// <param name="meterType">The stand-in's meter type (METER_DLMS_TYPE), which also picks the driver.</param>
    public Host(string uiFolder, string uiSymbol, string meterType)
    {
        Responder = new DlmsResponder(meterType);
        var port = FreePort();
        _ = new TcpHost(new IPEndPoint(IPAddress.Loopback, port), Responder).RunAsync(_stop.Token);

        var services = new ServiceCollection().AddSingleton<ICoreClient, CoreClient>().BuildServiceProvider();
        Library = Load<AtLibraryUI>(uiFolder, services)[uiSymbol];
        var channels = Load<IChannelLibrary>("Oblatia.Hes.Exchanger.Drivers.TCP");
        var protocols = new LibraryStore<IProtocolLibrary>(Load<IProtocolLibrary>("Oblatia.Hes.Exchanger.Drivers.Dlms"));
        var devices = new LibraryStore<IDeviceLibrary>(Load<IDeviceLibrary>(Drivers[meterType].Folder));
        Assert.Equal(Drivers[meterType].Library, Library.HesDeviceLibSymbol);

        Library.GetDefaultProtocolSettings(null!, out var protocol);
        Assert.Equal("PROTO_DLMS", protocol!.LibrarySymbol);
        var config = new Oblatia.Hes.Exchanger.Core.Model.DeviceConfiguration
        {
            DeviceLibrary = Library.HesDeviceLibSymbol,
            ProtocolMapSymbol = Library.GetProtocolMap(null!),
            ChannelSymbol = "CHAN_TYPE_TCP",
            ChannelConfig = Defaults(channels["CHAN_TYPE_TCP"], new Dictionary<string, string>()),
            ProtocolSymbol = "PROTO_DLMS",
            ProtocolConfig = Defaults(protocols["PROTO_DLMS"], protocol.Settings),
        };
        config.ChannelConfig["CHAN_TYPE_TCP_OP_IP_ADDRESS"] = "127.0.0.1";
        config.ChannelConfig["CHAN_TYPE_TCP_OP_IP_PORT"] = port.ToString();
        Session = new Session(Runtime, config, devices, protocols, channels["CHAN_TYPE_TCP"]);
    }

    public TestRuntime Runtime { get; } = new();

    public DlmsResponder Responder { get; }

    public AtLibraryUI Library { get; }

    public Session Session { get; }

    /// <summary>The library's device for the version whose symbol is given, with the library's default session data.</summary>
    public UiDevice CreateDevice(string versionSymbol)
    {
        var version = Library.DeviceLibraryFs.DevVersions.Single(x => x.Symbol == versionSymbol);
        var device = Library.CreateDevice(version, Runtime);
        device.DeviceData.Session = Library.GetDefaultSessionData(version);
        return new UiDevice(device, Session);
    }

    private Dictionary<string, T> Load<T>(string folder, IServiceProvider? services = null) where T : class
        => LibraryLoader.LoadDrivers<T>(Path.Combine(Metadata("RepositoryRoot"), folder, Metadata("LibraryOutput")), Runtime, services, desearilizeIfNotFoundFile: true);

    /// <summary>The library's settings as text, with the UI library's defaults over them.</summary>
    private static Dictionary<string, string> Defaults(IHasSettings library, IReadOnlyDictionary<string, string> values)
    {
        var settings = library.Settings.ToDictionary(x => x.Key, x => Convert.ToString(x.Value.DefaultValue, CultureInfo.InvariantCulture) ?? "");
        foreach (var (key, value) in values)
            settings[key] = value;
        return settings;
    }

    private static int FreePort()
    {
        using var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        return ((IPEndPoint)probe.LocalEndpoint).Port;
    }

    private static string Metadata(string key)
        => typeof(Host).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().Single(x => x.Key == key).Value!;

    public async ValueTask DisposeAsync()
    {
        await Session.Close();
        _stop.Cancel();
        Responder.Meter.Stop();
    }

    /// <summary>What the loader hands the library; its jobs here send nothing.</summary>
    private sealed class CoreClient : ICoreClient
    {
        public void Emit<T>(object source, T @event) where T : IAtEvent { }
        public Task Send<TRequest>(TRequest request, CancellationToken canellation = default) where TRequest : IRequest => Task.CompletedTask;
        public Task<TResponse> Send<TRequest, TResponse>(TRequest request, CancellationToken canellation = default) where TRequest : IRequest<TResponse>
            => Task.FromResult<TResponse>(default!);
    }
}

/// <summary>A UI library's device and the session it works through, as a device node of the window holds them.</summary>
internal sealed record UiDevice(AtUILibraryDevice Device, Session Session)
{
    public Task<ActionResult> OpenSession() => Device.OpenSession(Session);

    /// <summary>The root or nested tree node whose symbol is given.</summary>
    public TreeNode Node(string symbol) => Device.DeviceData.TreeNodes.SelectMany(x => x.Flatten).First(x => x.Symbol == symbol);

    /// <summary>The parameter of the node's page whose library key (symbol) is given.</summary>
    public Parameter Parameter(TreeNode node, string symbol) => node.AllParameters.First(x => x.Symbol == symbol);

    /// <summary>Ticks the given parameters of the node's page (all when none given), as the user does, and runs the action on it.</summary>
    public Task<ActionResult> Exchange(TreeNode node, DeviceActionType action, params Parameter[] only)
    {
        foreach (var parameter in node.AllParameters)
            parameter.State = only.Length == 0 || only.Contains(parameter) ? ParameterState.Checked : ParameterState.Unchecked;
        return Device.Exchange(Session, action, [node], _ => { }, null!);
    }
}

/// <summary>
/// The host's side as a library sees it: keeps the log.
/// </summary>
internal sealed class TestRuntime : Runtime
{
    public List<(CeLogLevel Level, string Message)> Log { get; } = [];

    public override ISynchronizer Synchronizer => throw new NotSupportedException();

    public override void HandleException(Exception ex, string memberName = "", string sourceFilePath = "", int sourceLineNumber = 0)
    {
        lock (Log) Log.Add((CeLogLevel.Error, ex.ToString()));
    }

    public override void LogMessage(CeLogLevel logLevel, string message, string memberName = "", string sourceFilePath = "", int sourceLineNumber = 0)
    {
        lock (Log) Log.Add((logLevel, message));
    }

    public override void OnDataReceived(in ReadOnlyMemory<byte> rawData) { }

    public override void OnDataSend(in ReadOnlyMemory<byte> rawData) { }

    public override string ToString() { lock (Log) return string.Join("\n", Log); }
}
