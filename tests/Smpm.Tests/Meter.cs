using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using MeterStandIn;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Loader;
using Oblatia.Hes.Exchanger.Core.Model;

namespace Smpm.Tests;

/// <summary>
/// The SMP-M meter stand-in on a free port of 127.0.0.1, with the libraries a device works through:
/// the protocol library (Oblatia.Hes.Exchanger.Drivers.Smpm) and the TCP channel library (Oblatia.Hes.Exchanger.Drivers.TCP), loaded from their build folders, and
/// the configuration a session of the program hands the device.
/// </summary>
internal sealed class Meter : IAsyncDisposable
{
    /// <summary>
    /// Port 0 lets the system pick a free port. Configuration reads the chosen port after Start.
    /// </summary>
    private readonly TcpListener _listener = new(IPAddress.Loopback, 0);
    private readonly CancellationTokenSource _stop = new();

    public Meter()
    {
        _listener.Start();
        // The accept loop runs on its own until disposal cancels it.
        _ = ServeAsync(new SmpmResponder());
        Protocols = new LibraryStore<IProtocolLibrary>(Load<IProtocolLibrary>("Oblatia.Hes.Exchanger.Drivers.Smpm"));
        Channels = new LibraryStore<IChannelLibrary>(Load<IChannelLibrary>("Oblatia.Hes.Exchanger.Drivers.TCP"));
    }

    public TestRuntime Runtime { get; } = new();

    public LibraryStore<IProtocolLibrary> Protocols { get; }

    public LibraryStore<IChannelLibrary> Channels { get; }

    public DeviceConfiguration Configuration(string protocolSymbol, string protocolMap)
    {
        var channel = Channels["CHAN_TYPE_TCP"];
        // Every setting starts from its default as invariant text, and a null default becomes "".
        var channelConfig = channel.Settings.ToDictionary(x => x.Key, x => Convert.ToString(x.Value.DefaultValue, CultureInfo.InvariantCulture) ?? "");
        channelConfig["CHAN_TYPE_TCP_OP_IP_ADDRESS"] = "127.0.0.1";
        channelConfig["CHAN_TYPE_TCP_OP_IP_PORT"] = ((IPEndPoint)_listener.LocalEndpoint).Port.ToString();
        var protocolConfig = Protocols[protocolSymbol].Settings.ToDictionary(x => x.Key, x => Convert.ToString(x.Value.DefaultValue, CultureInfo.InvariantCulture) ?? "");
        protocolConfig["SMPM_WAIT_TIME"] = "00:00:05";
        return new DeviceConfiguration
        {
            DeviceId = Guid.NewGuid(), ChannelSymbol = "CHAN_TYPE_TCP", ChannelConfig = channelConfig,
            ProtocolSymbol = protocolSymbol, ProtocolConfig = protocolConfig, ProtocolMapSymbol = protocolMap,
        };
    }

    private Dictionary<string, T> Load<T>(string folder) where T : class
    {
        // The path is the repository root, the driver's folder and the library output path, both
        // taken from the test assembly's metadata. Single throws if either key is missing or
        // repeated.
        var dir = Path.Combine(Metadata("RepositoryRoot"), folder, Metadata("LibraryOutput"));
        return LibraryLoader.LoadDrivers<T>(dir, Runtime);
    }

    private static string Metadata(string key)
        => typeof(Meter).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().Single(x => x.Key == key).Value!;

    private async Task ServeAsync(IResponder responder)
    {
        try
        {
            while (true)
            {
                var client = await _listener.AcceptTcpClientAsync(_stop.Token);
                // Each client runs on its own task so the loop keeps accepting. The client is
                // disposed when the responder returns.
                _ = Task.Run(async () =>
                {
                    using (client)
                        await responder.RunAsync(client.GetStream(), "test", _stop.Token);
                });
            }
        }
        catch (OperationCanceledException) { }
    }

    public async ValueTask DisposeAsync()
    {
        // Cancelling first stops the pending accept and the running responders. Only then is the
        // listener stopped.
        await _stop.CancelAsync();
        _listener.Stop();
    }
}

/// <summary>
/// The host's side as a driver sees it: keeps the log and the reported exceptions.
/// </summary>
internal sealed class TestRuntime : Runtime
{
    /// <summary>
    /// Drivers may log from several tasks, so every write takes the list's lock. A reader must take
    /// it too.
    /// </summary>
    public List<(CeLogLevel Level, string Message)> Log { get; } = [];

    /// <summary>
    /// Any driver that asks for the synchronizer gets NotSupportedException.
    /// </summary>
    public override ISynchronizer Synchronizer => throw new NotSupportedException();

    public override void HandleException(Exception ex, string memberName = "", string sourceFilePath = "", int sourceLineNumber = 0)
    {
        lock (Log) Log.Add((CeLogLevel.Exceptions, ex.ToString()));
    }

    public override void LogMessage(CeLogLevel logLevel, string message, string memberName = "", string sourceFilePath = "", int sourceLineNumber = 0)
    {
        lock (Log) Log.Add((logLevel, message));
    }

    public override void OnDataReceived(in ReadOnlyMemory<byte> rawData) { }

    public override void OnDataSend(in ReadOnlyMemory<byte> rawData) { }
}
