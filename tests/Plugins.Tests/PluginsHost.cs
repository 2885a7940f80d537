using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using AdminTools.Desktop;
using AdminTools.ViewModels;
using Avalonia;
using Avalonia.Headless;
using Avalonia.Platform.Storage;
using Avalonia.Threading;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Infrastructure.LibraryStore;
using Oblatia.AdminTools.Infrastructure.Storage;
using Oblatia.AdminTools.PluginManager;
using Oblatia.AdminTools.PluginSDK.Abstractions;

[assembly: Avalonia.Headless.AvaloniaTestApplication(typeof(Plugins.Tests.TestApp))]
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Plugins.Tests;

public static class TestApp
{
    /// <summary>
    /// The headless test framework calls this to build the application. Its Bootstrap is a separate
    /// instance from the one each PluginsHost starts.
    /// </summary>
    public static AppBuilder BuildAvaloniaApp() => AppBuilder.Configure(() => new App(new Bootstrap())).UseHeadless(new AvaloniaHeadlessPlatformOptions());
}

/// <summary>
/// The program as Program.Main joins it, with its data in a folder of the test, its libraries and
/// plugins from the program's build (loaded and enabled as the Plugins menu does), a file picker
/// that answers with a file of the test and the log kept for the test to read.
/// </summary>
internal sealed class PluginsHost : IAsyncDisposable
{
    /// <summary>
    /// The program is never treated as installed. Static files and plugins come from the desktop
    /// build output, and data goes to the test's own folder.
    /// </summary>
    private sealed class Dirs(string data) : IApplicationDirectories
    {
        public bool IsInstalled => false;
        public string Static => Output;
        public string Plugins => Path.Combine(Output, "Plugins");
        public string Data => data;
    }

    /// <summary>Keeps every message logged.</summary>
    public sealed class LogCapture : ILoggerProvider, ILogger
    {
        public ConcurrentQueue<string> Messages { get; } = new();
        public ILogger CreateLogger(string categoryName) => this;
        public IDisposable? BeginScope<TState>(TState state) where TState : notnull => null;
        public bool IsEnabled(LogLevel logLevel) => true;
        /// <summary>
        /// The message is formatted when it is logged, so the stored text is fixed at once. The
        /// concurrent queue takes entries from any thread.
        /// </summary>
        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter) => Messages.Enqueue(formatter(state, exception));
        public void Dispose() { }
    }

    /// <summary>The program's (internal) service setup, as Program.Main hands it to the bootstrap.</summary>
    private static readonly Type Startup = typeof(App).Assembly.GetType("AdminTools.Desktop.Startup")!;

    /// <summary>
    /// Reads the database file name from the program's internal Startup.Config through reflection.
    /// A renamed property fails here with a NullReferenceException.
    /// </summary>
    private static string DatabaseName => ((Config)Startup.GetProperty("Config")!.GetValue(null)!).database_name;

    /// <summary>
    /// Single throws unless the test assembly carries exactly one DesktopOutput metadata entry.
    /// </summary>
    public static string Output => typeof(PluginsHost).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().Single(x => x.Key == "DesktopOutput").Value!;

    private readonly Bootstrap _bootstrap;
    /// <summary>
    /// Each host has its own temporary data folder, so no database or file carries over between
    /// tests.
    /// </summary>
    private readonly string _data = Directory.CreateTempSubdirectory("plugins-tests-").FullName;

    private PluginsHost(Bootstrap bootstrap) => _bootstrap = bootstrap;

    public IServiceProvider Services { get; private set; } = null!;
    public MainViewModel Vm { get; private set; } = null!;
    public LogCapture Logged { get; } = new();

    /// <summary>Where the next file picker saves.</summary>
    public string SaveAs { get; set; } = "";

    public static async Task<PluginsHost> Start(params string[] enabledPlugins)
    {
        var bootstrap = new Bootstrap();
        var host = new PluginsHost(bootstrap);
        bootstrap.ConfigureServices(services => services.AddSingleton(new LibraryStoreConfig
        {
            DevicesLibsPath = Path.Combine(Output, "ATLIBS", "DEVICES"),
            DevicesUILibsPath = Path.Combine(Output, "ATLIBS", "DEVICESUI"),
            ChannelsLibsPath = Path.Combine(Output, "ATLIBS", "CHANNELS"),
            ProtocolsLibsPath = Path.Combine(Output, "ATLIBS", "PROTO"),
        }));
        // Startup.ConfigureServices is static and non-public, so it is found by reflection. A
        // renamed method fails at start with a NullReferenceException.
        bootstrap.ConfigureServices(services => Startup.GetMethod("ConfigureServices", BindingFlags.Static | BindingFlags.NonPublic)!.Invoke(null, [services]));
        // These registrations come after the program's own setup. With
        // Microsoft.Extensions.DependencyInjection the last registration of a type is the one
        // resolved, so these replace the program's directories, database and picker.
        bootstrap.ConfigureServices(services =>
        {
            services.AddSingleton<IApplicationDirectories>(new Dirs(host._data));
            services.AddSingleton(new DbContextOptionsBuilder<AdminToolsDbContext>()
                .UseSqlite($"Data Source={Path.Combine(host._data, DatabaseName)};Pooling=false;").Options);
            // Each call makes a new picker, and that picker reads SaveAs only when it is used.
            services.AddSingleton<Func<IStorageProvider>>(() => Picker<IStorageProvider>.Create(host));
            services.AddSingleton<ILoggerProvider>(host.Logged);
        });
        host.Services = await bootstrap.Start();
        host.Vm = host.Services.GetRequiredService<MainViewModel>();
        await host.Vm.Load();
        // Plugins load after the view model is loaded. Only those whose Symbol is named get
        // enabled, and unknown names are ignored.
        App.LoadPlugins(host.Services);
        var manager = host.Services.GetRequiredService<IPluginManager>();
        foreach (var plugin in manager.Plugins.Where(x => enabledPlugins.Contains(x.Symbol)))
            manager.EnablePlugin(plugin);
        return host;
    }

    /// <summary>Adds a CE208 meter with a TCP channel to the port and the DLMS protocol, as the device form does.</summary>
    public async Task<DeviceViewModel> AddCe208(int port, string serialNumber = "208000001")
    {
        var netObject = await Vm.Net.AddObject("Substation");
        var form = new DeviceFormViewModel(Vm.Net, netObject!, null) { Caption = "CE208 meter" };
        form.SelectedLibrary = form.Libraries.Single(x => x.Symbol == "DL_UI_CE208");
        form.SerialNumber = serialNumber;
        form.SelectedChannelLibrary = form.ChannelLibraries.Single(x => x.Symbol == "CHAN_TYPE_TCP");
        form.SelectedProtocolLibrary = form.ProtocolLibraries.Single(x => x.Symbol == "PROTO_DLMS");
        // The channel and protocol pages appear only after the libraries are chosen, so the
        // parameters are read after waiting for them.
        Assert.True(await Until(() => form.ChannelPages.Count > 0 && form.ProtocolPages.Count > 0));
        var parameters = form.ChannelPages.SelectMany(x => x.Parameters).ToList();
        parameters.Single(x => x.Symbol == "CHAN_TYPE_TCP_OP_IP_ADDRESS").Values[0].Value = "127.0.0.1";
        parameters.Single(x => x.Symbol == "CHAN_TYPE_TCP_OP_IP_PORT").Values[0].Value = (long)port;
        Assert.True(await form.Save());
        return Vm.Device!;
    }

    public static int FreePort()
    {
        // Port 0 lets the system pick a free port. The listener is stopped so the caller can bind
        // that port itself.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>Runs the UI's queued work until the condition holds or the time is up.</summary>
    public static async Task<bool> Until(Func<bool> condition, int seconds = 30)
    {
        // Each round runs the queued UI jobs and then waits 50 ms, so 30 seconds is at most about
        // 600 rounds. The final check counts a condition met in the last round.
        var end = DateTime.Now.AddSeconds(seconds);
        while (!condition() && DateTime.Now < end)
        {
            Dispatcher.UIThread.RunJobs();
            await Task.Delay(50);
        }
        return condition();
    }

    public async ValueTask DisposeAsync()
    {
        // Plugins are disabled while their services still exist, before the bootstrap stops.
        foreach (var plugin in Services.GetRequiredService<IPluginManager>().Plugins.Where(x => x.IsEnabled))
            plugin.Disable();
        await _bootstrap.Stop();
        // A file still held open leaves the folder behind instead of failing the test. Other
        // exception types still propagate.
        try { Directory.Delete(_data, true); } catch (IOException) { }
    }

    /// <summary>The file picker: a save picker answers with SaveAs.</summary>
    public class Picker<T> : DispatchProxy
    {
        private PluginsHost _host = null!;

        public static T Create(PluginsHost host)
        {
            // DispatchProxy needs T to be an interface. The cast goes through object because the
            // proxy is typed as T.
            var proxy = DispatchProxy.Create<T, Picker<T>>();
            ((Picker<T>)(object)proxy!)._host = host;
            return proxy;
        }

        /// <summary>
        /// The save picker returns a second proxy as the IStorageFile, whose Path and Name come
        /// from SaveAs. SaveAs must be an absolute path, because new Uri throws on "" or a relative
        /// one. Every other member returns the value type's default or null, so Task-returning
        /// members return null.
        /// </summary>
        protected override object? Invoke(MethodInfo? method, object?[]? args) => method!.Name switch
        {
            "SaveFilePickerAsync" => Task.FromResult<IStorageFile?>(Picker<IStorageFile>.Create(_host)),
            "get_Path" => new Uri(_host.SaveAs),
            "get_Name" => Path.GetFileName(_host.SaveAs),
            _ => method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null
        };
    }
}
