using System.Collections.ObjectModel;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib.ExtensionPoint;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin;
using Oblatia.AdminTools.PluginSDK.Abstractions;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Core.Model;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Loader;
using Oblatia.Hes.Exchanger.Core.Stubs;

namespace Gsm.Tests;

/// <summary>
/// What the program hands the plugin, reduced to what it uses: the shell's ports, a key-value
/// store, and a core with a device tree of one meter. The plugin is loaded as the plugin manager
/// loads it.
/// </summary>
public sealed class PluginHost
{
    public List<DeviceLibraryTreeExtensionDescription> TreeExtensions { get; } = new();
    public List<IPluginCommandDescription> UtilityCommands { get; } = new();
    public Dictionary<string, string> Store { get; } = new();
    public AtApplicationState RootState { get; } = new();
    public List<AtNetDevice> Devices { get; } = new();
    public IAtNetCommChannel Channel { get; set; }
    public string StatusBarMessage { get; private set; }

    public Main LoadPlugin()
    {
        var folder = Path.GetDirectoryName(typeof(Main).Assembly.Location)!;
        // The plugin asks the provider only for IShell, and the proxy sends every call on it to
        // Call below, which picks the answer by member name.
        var services = new ServiceCollection().AddSingleton(Proxy<IShell>.Create(this)).BuildServiceProvider();
        // The plugin assembly is found in the folder of the loaded Main assembly. Single fails the
        // load if no Main, or more than one, comes out of it.
        var plugin = LibraryLoader.LoadDrivers<PluginBase>(folder, StubRuntime.Instance, services).Values.OfType<Main>().Single();
        plugin.Initialize();
        // Culture is set after Initialize, so the captions the tests compare, such as "General
        // settings", come out in en-GB.
        plugin.SetCultureInfo(new System.Globalization.CultureInfo("en-GB"));
        return plugin;
    }

    public static AtNetDevice Meter(string library, string version) => new Meter(new DeviceVersion(new DeviceLibraryFs { Symbol = library }) { Symbol = version, Caption = version });

    /// <summary>
    /// Dispatch goes by member name alone, so a name shared by two interfaces gets one answer.
    /// Property getters arrive as "get_" names. A member not listed gets a default value type, or
    /// null for reference types, so a Task-returning one gets null.
    /// </summary>
    private object Call(MethodInfo method, object[] args) => method.Name switch
    {
        "get_Ports" or "get_UtilityCommands" or "get_DeviceLibraryExtensions" => Proxy<IShellPorts>.Create(this) is var ports && method.Name == "get_Ports"
            ? ports : method.Name == "get_UtilityCommands" ? Proxy<Oblatia.AdminTools.PluginSDK.Abstractions.Ports.ICommandPort>.Create(this)
            : Proxy<Oblatia.AdminTools.PluginSDK.Abstractions.Ports.IDeviceLibraryPort>.Create(this),
        "AddCommand" => Add(UtilityCommands, (IPluginCommandDescription)args[0]),
        "ExtendDeviceNodesTree" => Add(TreeExtensions, (DeviceLibraryTreeExtensionDescription)args[0]),
        "get_Core" => Proxy<IAdminToolsCore>.Create(this),
        "get_RootState" => RootState,
        "get_Channel" => Channel,
        "SetStatusBarMessage" => StatusBarMessage = (string)args[0],
        "List" => Task.FromResult(OperationResult<IListItems<AtNetDevice>, List<AtNetDevice>>.CreateSuccessResult(Devices)),
        "GetKeyValueStore" => Proxy<IKeyValueStore>.Create(this),
        "Save" => Store[(string)args[0]] = (string)args[1],
        "Load" => Store.GetValueOrDefault((string)args[0]),
        _ => method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null
    };

    /// <summary>
    /// Returns a value only because switch arms must yield one; a bool-returning member gets true.
    /// </summary>
    private static bool Add<T>(List<T> list, T item)
    {
        list.Add(item);
        return true;
    }

    public class Proxy<T> : DispatchProxy
    {
        private PluginHost _host;

        public static T Create(PluginHost host)
        {
            // DispatchProxy builds the instance through a parameterless constructor, so the host
            // is set after creation, before the proxy is handed out.
            var proxy = DispatchProxy.Create<T, Proxy<T>>();
            ((Proxy<T>)(object)proxy!)._host = host;
            return proxy;
        }

        protected override object Invoke(MethodInfo targetMethod, object[] args) => _host.Call(targetMethod, args);
    }
}

/// <summary>A meter in the device tree, of one device library version.</summary>
public sealed class Meter(DeviceVersion version) : AtNetDevice
{
    /// <summary>
    /// Built once from the version. It carries the library symbol and version caption that the tree
    /// extension is matched against.
    /// </summary>
    public override DeviceData Data { get; } = new(version);
    /// <summary>
    /// Data injected into this meter is dropped.
    /// </summary>
    public override void Inject(MeasurementDescriptor measurementDescriptor, TimestampSequence<Measurement> dataSequence) { }
    public override void Inject(StateDescriptor state, string value) { }
}

/// <summary>A meter's TCP channel as a device session hands it to the plugin (the program wraps the library's channel so).</summary>
public sealed class TcpLink(System.Net.IPEndPoint endPoint) : IAtNetCommChannel
{
    private readonly Oblatia.Hes.Exchanger.Drivers.TCP.TcpChannel _channel = new(StubRuntime.Instance, endPoint);
    /// <summary>
    /// State comes from IsOpen alone.
    /// </summary>
    public ConnectionStates ConnectionState => _channel.IsOpen ? ConnectionStates.Onl : ConnectionStates.Offl;
    /// <summary>
    /// A failed open is returned as an error result, not thrown.
    /// </summary>
    public ActionResult Connect(CancellationToken cancellation = default) => _channel.Open(cancellation) ? ActionResult.OK : ActionResult.FromError("not open");
    /// <summary>
    /// Always reports OK, whether or not the channel was open.
    /// </summary>
    public ActionResult Disconnect() { _channel.Close(); return ActionResult.OK; }
    public ValueTask<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellation = default) => _channel.ReadAsync(buffer, offset, count, cancellation);
    public ValueTask<int> WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellation = default) => _channel.WriteAsync(buffer, offset, count, cancellation);
}
