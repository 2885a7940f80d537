using System.Reflection;
using AdminTools.Desktop;
using AdminTools.ViewModels;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless;
using Avalonia.Threading;
using Avalonia.VisualTree;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.Infrastructure.LibraryStore;
using Oblatia.AdminTools.Infrastructure.Storage;

[assembly: Avalonia.Headless.AvaloniaTestApplication(typeof(Desktop.Tests.TestApp))]
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Desktop.Tests;

/// <summary>
/// Builds the headless app that xunit's Avalonia runner starts once for the whole test assembly.
/// That App gets its own Bootstrap, separate from the one each DesktopHost.Start makes.
/// </summary>
public static class TestApp
{
    public static AppBuilder BuildAvaloniaApp() => AppBuilder.Configure(() => new App(new Bootstrap())).UseHeadless(new AvaloniaHeadlessPlatformOptions());
}

/// <summary>
/// The program as Program.Main joins it (Bootstrap with Startup's services), its data in a folder
/// of the test and its libraries from the program's build, with the main window shown headless.
/// </summary>
internal sealed class DesktopHost : IAsyncDisposable
{
    /// <summary>
    /// Static points at the program's build output. Plugins and Data live in the test's own folder,
    /// so one test's stored state never reaches the next.
    /// </summary>
    private sealed class Dirs(string data) : IApplicationDirectories
    {
        public bool IsInstalled => false;
        public string Static => AtLibs;
        public string Plugins => Path.Combine(data, "Plugins");
        public string Data => data;
    }

    /// <summary>
    /// Read from the test assembly's "DesktopOutput" metadata. Single throws when that entry is
    /// missing or appears twice.
    /// </summary>
    public static string AtLibs => typeof(DesktopHost).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().Single(x => x.Key == "DesktopOutput").Value!;

    /// <summary>
    /// A data folder of the test, deleted when it is disposed.
    /// </summary>
    public sealed class DataDir : IDisposable
    {
        /// <summary>
        /// Each instance gets a new, uniquely named temporary folder.
        /// </summary>
        public string Path { get; } = Directory.CreateTempSubdirectory("desktop-tests-").FullName;
        /// <summary>
        /// Deletes recursively, so the host using the folder must be disposed first. The tests get
        /// this by declaring the folder before the host: using-declarations dispose in reverse
        /// order.
        /// </summary>
        public void Dispose() => Directory.Delete(Path, true);
    }

    private DesktopHost(Bootstrap bootstrap, IServiceProvider services, MainWindow window)
    {
        Bootstrap = bootstrap;
        Services = services;
        Window = window;
    }

    public Bootstrap Bootstrap { get; }
    public IServiceProvider Services { get; }
    public MainWindow Window { get; }
    public MainViewModel Vm => Window.ViewModel!;

    public static async Task<DesktopHost> Start(string dataDir)
    {
        var bootstrap = new Bootstrap();
        // Order matters. The library paths come first, then the program's own services, then the
        // overrides. Resolving a single service gives its last registration, so the test's
        // directories and database options must come after Startup.ConfigureServices.
        bootstrap.ConfigureServices(services => services.AddSingleton(new LibraryStoreConfig
        {
            DevicesLibsPath = Path.Combine(AtLibs, "ATLIBS", "DEVICES"),
            DevicesUILibsPath = Path.Combine(AtLibs, "ATLIBS", "DEVICESUI"),
            ChannelsLibsPath = Path.Combine(AtLibs, "ATLIBS", "CHANNELS"),
            ProtocolsLibsPath = Path.Combine(AtLibs, "ATLIBS", "PROTO"),
        }));
        bootstrap.ConfigureServices(Startup.ConfigureServices);
        bootstrap.ConfigureServices(services =>
        {
            services.AddSingleton<IApplicationDirectories>(new Dirs(dataDir));
            services.AddSingleton(new DbContextOptionsBuilder<AdminToolsDbContext>()
                .UseSqlite($"Data Source={Path.Combine(dataDir, Startup.Config.database_name)};Pooling=false;").Options);
        });
        var services = await bootstrap.Start();
        var window = new MainWindow { DataContext = services.GetRequiredService<MainViewModel>() };
        // Loads the view model before the window is shown, so the first layout binds to loaded
        // data.
        await window.ViewModel!.Load();
        window.Show();
        // Runs the UI work queued by Show, so tests start against a laid-out window.
        Dispatcher.UIThread.RunJobs();
        return new DesktopHost(bootstrap, services, window);
    }

    public T Find<T>(string name) where T : Control
    {
        // Runs queued jobs and lays out first, so controls made by bindings are in the visual
        // tree. First throws when no control has the name.
        Dispatcher.UIThread.RunJobs();
        Window.UpdateLayout();
        return Window.GetVisualDescendants().OfType<T>().First(x => x.Name == name);
    }

    public IEnumerable<string> Texts()
    {
        Dispatcher.UIThread.RunJobs();
        Window.UpdateLayout();
        // A TextBlock with no text counts as "".
        return Window.GetVisualDescendants().OfType<TextBlock>().Select(x => x.Text ?? "");
    }

    /// <summary>
    /// Adds a meter of the library (and version) to a new object on a TCP channel to the stand-in's port, as the
    /// device form does, and gives its device.
    /// </summary>
    public async Task<DeviceViewModel> AddMeterOnTcp(string library, string? version, string protocol, int port, string? password = null)
    {
        var form = new DeviceFormViewModel(Vm.Net, (await Vm.Net.AddObject("Substation"))!, null) { Caption = "Meter" };
        form.SelectedLibrary = form.Libraries.Single(x => x.Symbol == library);
        // With no version given, the version the form picked itself is kept.
        form.SelectedVersion = version is null ? form.SelectedVersion : form.Versions.Single(x => x.Symbol == version);
        if (password is not null)
            (form.SessionAddress, form.SessionPassword) = (password, password);
        form.SelectedChannelLibrary = form.ChannelLibraries.Single(x => x.Symbol == "CHAN_TYPE_TCP");
        form.SelectedProtocolLibrary = form.ProtocolLibraries.Single(x => x.Symbol == protocol);
        // The channel pages and the protocol arrive after the choices are made, not at once.
        Assert.True(await Until(() => form.ChannelPages.Count > 0 && form.Protocol is not null));
        var parameters = form.ChannelPages.SelectMany(x => x.Parameters).ToList();
        parameters.Single(x => x.Symbol == "CHAN_TYPE_TCP_OP_IP_ADDRESS").Values[0].Value = "127.0.0.1";
        // Port settings take a long, not an int.
        parameters.Single(x => x.Symbol == "CHAN_TYPE_TCP_OP_IP_PORT").Values[0].Value = (long)port;
        Assert.True(await form.Save());
        // Relies on the save having made the new device the view model's current one.
        return Vm.Device!;
    }

    /// <summary>Runs the UI's queued work until the condition holds or the time is up.</summary>
    public static async Task<bool> Until(Func<bool> condition, int seconds = 20)
    {
        // Wall-clock deadline. With the defaults that is 20 s in 50 ms steps, about 400 passes.
        var end = DateTime.Now.AddSeconds(seconds);
        while (!condition() && DateTime.Now < end)
        {
            Dispatcher.UIThread.RunJobs();
            await Task.Delay(50);
        }
        // The condition is checked once more after the loop, so a result that turns true on the
        // last pass still counts.
        return condition();
    }

    public async ValueTask DisposeAsync()
    {
        // The window closes before the services it binds to are stopped.
        Window.Close();
        await Bootstrap.Stop();
    }
}
