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
        var channels = Load<IChannelLibrary>("043_OblatiaHesExchangerDriversTCP");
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
