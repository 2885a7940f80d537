using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using MeterStandIn;
using Microsoft.Extensions.DependencyInjection;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Loader;

namespace DeviceUi.Tests;

/// <summary>
/// The program's side of a device UI job: the libraries loaded from their build folders as
/// LibraryStoreDefault loads ATLIBS/*, a meter stand-in on 127.0.0.1, the UI library's device for a
/// version, and a session to the meter configured as the program stores it.
/// </summary>
internal sealed class Host : IAsyncDisposable
{
    private readonly CancellationTokenSource _stop = new();

    public Host(string uiFolder, string uiSymbol, IResponder responder, string deviceFolder, string deviceSymbol,
        string protocolFolder, string protocolSymbol)
    {
        int port;
        using (var probe = new TcpListener(IPAddress.Loopback, 0))
        {
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
        }
        _ = new TcpHost(new IPEndPoint(IPAddress.Loopback, port), responder).RunAsync(_stop.Token);

        var services = new ServiceCollection().AddSingleton<ICoreClient, CoreClient>().BuildServiceProvider();
        Library = Load<AtLibraryUI>(uiFolder, services)[uiSymbol];
        var channels = Load<IChannelLibrary>("Oblatia.Hes.Exchanger.Drivers.TCP");
        var protocols = new LibraryStore<IProtocolLibrary>(Load<IProtocolLibrary>(protocolFolder));
        var devices = new LibraryStore<IDeviceLibrary>(Load<IDeviceLibrary>(deviceFolder));
        Assert.Equal(deviceSymbol, Library.HesDeviceLibSymbol);

        Library.GetDefaultChannelSettings(null!, out var channel);
        Library.GetDefaultProtocolSettings(null!, out var protocol);
        Assert.Equal(protocolSymbol, protocol!.LibrarySymbol);
        var config = new Oblatia.Hes.Exchanger.Core.Model.DeviceConfiguration
        {
            DeviceLibrary = deviceSymbol,
            ProtocolMapSymbol = Library.GetProtocolMap(null!),
            ChannelSymbol = channel!.LibrarySymbol,
            ChannelConfig = Defaults(channels[channel.LibrarySymbol], channel.Settings),
            ProtocolSymbol = protocolSymbol,
            ProtocolConfig = Defaults(protocols[protocolSymbol], protocol.Settings),
        };
        config.ChannelConfig["CHAN_TYPE_TCP_OP_IP_ADDRESS"] = "127.0.0.1";
        config.ChannelConfig["CHAN_TYPE_TCP_OP_IP_PORT"] = port.ToString();
        Session = new Session(Runtime, config, devices, protocols, channels[config.ChannelSymbol]);
    }

    public TestRuntime Runtime { get; } = new();

    public AtLibraryUI Library { get; }

    public Session Session { get; }

    /// <summary>The library's device for its first version, with the session data the user entered.</summary>
    public CeUiDevice CreateDevice(string? address, string password)
    {
        var device = Library.CreateDevice(Library.DeviceLibraryFs.DevVersions[0], Runtime);
        device.DeviceData.Session = new DeviceSessionData { DestinationAddr = address, Password = password, Timeout = 15 };
        return new CeUiDevice(device, Session);
    }

    private Dictionary<string, T> Load<T>(string folder, IServiceProvider? services = null) where T : class => LoadFrom<T>(folder, Runtime, services);

    /// <summary>The libraries of a part's build folder, as the program loads ATLIBS/*.</summary>
    internal static Dictionary<string, T> LoadFrom<T>(string folder, Runtime runtime, IServiceProvider? services = null) where T : class
        => LibraryLoader.LoadDrivers<T>(Path.Combine(Metadata("RepositoryRoot"), folder, Metadata("LibraryOutput")), runtime, services, desearilizeIfNotFoundFile: true);

    /// <summary>The library's settings as text, with the UI library's defaults over them.</summary>
    private static Dictionary<string, string> Defaults(IHasSettings library, IReadOnlyDictionary<string, string> values)
    {
        var settings = library.Settings.ToDictionary(x => x.Key, x => Convert.ToString(x.Value.DefaultValue, CultureInfo.InvariantCulture) ?? "");
        foreach (var (key, value) in values)
            settings[key] = value;
        return settings;
    }

    private static string Metadata(string key)
        => typeof(Host).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().Single(x => x.Key == key).Value!;

    public async ValueTask DisposeAsync()
    {
        await Session.Close();
        _stop.Cancel();
    }

}

/// <summary>What the loader hands the library; its jobs here send nothing.</summary>
internal sealed class CoreClient : ICoreClient
{
    public void Emit<T>(object source, T @event) where T : IAtEvent { }
    public Task Send<TRequest>(TRequest request, CancellationToken canellation = default) where TRequest : IRequest => Task.CompletedTask;
    public Task<TResponse> Send<TRequest, TResponse>(TRequest request, CancellationToken canellation = default) where TRequest : IRequest<TResponse>
        => Task.FromResult<TResponse>(default!);
}

/// <summary>A UI library's device and the session it works through, as a device node of the window holds them.</summary>
internal sealed record CeUiDevice(AtUILibraryDevice Device, Session Session)
{
    public Task<ActionResult> OpenSession() => Device.OpenSession(Session);

    /// <summary>The root or nested tree node whose symbol is given.</summary>
    public TreeNode Node(string symbol) => Device.DeviceData.TreeNodes.SelectMany(x => x.Flatten).First(x => x.Symbol == symbol);

    /// <summary>Ticks every parameter of the node's page, as the user does, and runs the action on it.</summary>
    public Task<ActionResult> Exchange(TreeNode node, DeviceActionType action)
    {
        foreach (var parameter in node.AllParameters)
            parameter.State = ParameterState.Checked;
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

    public override string ToString() => string.Join("\n", Log);
}
