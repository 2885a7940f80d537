using System.Reflection;
using System.Runtime.CompilerServices;
using Avalonia.Platform.Storage;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Contracts;
using Oblatia.AdminTools.Infrastructure;
using Oblatia.AdminTools.Infrastructure.Storage;
using Oblatia.AdminTools.PluginManager;
using Oblatia.AdminTools.PluginShell;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Application.Tests;

/// <summary>
/// The folders of one test program: its own (ATLIBS, Plugins) and its data folder (the database).
/// </summary>
internal sealed class TestDirs : IApplicationDirectories, IDisposable
{
    /// <summary>
    /// Each instance gets its own folder under the temp directory, so two TestDirs never share a
    /// database, a plugin folder or installed libraries.
    /// </summary>
    private readonly string _root = Path.Combine(Path.GetTempPath(), "at-app-" + Guid.NewGuid().ToString("N"));

    public TestDirs()
    {
        // Creating Plugins also creates Static, its parent; the ATLIBS subfolders are made later
        // by InstallLibrary.
        Directory.CreateDirectory(Plugins);
        Directory.CreateDirectory(Data);
    }

    public bool IsInstalled => false;
    public string Static => Path.Combine(_root, "app");
    public string Plugins => Path.Combine(Static, "Plugins");
    public string Data => Path.Combine(_root, "data");
    public string DatabaseFile => Path.Combine(Data, "app.db");

    /// <summary>Copies a library's build folder to where the program loads that kind of library (or plugin).</summary>
    public void InstallLibrary(string folder, string kind)
    {
        // The repository root and the build output folder come from the test assembly's metadata;
        // Single throws when a key is missing or appears twice.
        var source = Path.Combine(Metadata("RepositoryRoot"), folder, Metadata("LibraryOutput"));
        // Only the kind "Plugins" goes to the plugin folder; any other kind becomes a folder under
        // ATLIBS, e.g. "CHANNELS" gives app/ATLIBS/CHANNELS.
        var target = kind == "Plugins" ? Plugins : Path.Combine(Static, "ATLIBS", kind);
        foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
        {
            // The build folder's layout is kept, subfolders included, and existing files are
            // overwritten, so installing the same library twice does not throw.
            var to = Path.Combine(target, Path.GetRelativePath(source, file));
            Directory.CreateDirectory(Path.GetDirectoryName(to)!);
            File.Copy(file, to, true);
        }
    }

    private static string Metadata(string key)
        => typeof(TestDirs).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().Single(x => x.Key == key).Value!;

    public void Dispose()
    {
        // Pooled SQLite connections can keep the database file open and block the delete, so the
        // pools are cleared first. A folder that still cannot be deleted does not fail the test.
        SqliteConnection.ClearAllPools();
        try { Directory.Delete(_root, true); } catch (IOException) { }
    }
}

/// <summary>
/// The program's container as the Desktop's Startup and Bootstrap build it: the core services on a
/// SQLite file, the plugin manager and the shell, the backuper; the host started and the core's
/// initializer run. The Desktop's own window services are replaced by the small ones below.
/// </summary>
internal sealed class CoreHost : IAsyncDisposable
{
    private CoreHost(IHost host) => Host = host;

    public IHost Host { get; }
    public IServiceProvider Services => Host.Services;
    public IAdminToolsCore Core => Services.GetRequiredService<IAdminToolsCore>();

    public static async Task<CoreHost> Start(TestDirs dirs)
    {
        var host = CoreHostBuilder.CreateAtHostBuilder().ConfigureServices((_, services) =>
        {
            // With pooling off, closing a connection releases the file, so a restarted host or a
            // restored backup can use the same file.
            services.AddAdminToolsCoreServices(dirs, new DbContextOptionsBuilder<AdminToolsDbContext>()
                .UseSqlite($"Data Source={dirs.DatabaseFile};Pooling=false;").Options);
            services.UsePlugins();
            services.AddDefaultShell("AdminTools", "1.3.0.0");
            // This registration comes after the core services, so resolving a single
            // AdminToolsScopedRuntimeFactory gives this one.
            services.AddSingleton<AdminToolsScopedRuntimeFactory, TestRuntimeFactory>();
            services.AddSingleton<IApplicationDirectories>(dirs);
            services.AddSingleton(new SqliteBackuperConfig("databaseBackup", "app.db", countKeepFiles: 5, maxFileSizeKilobytes: -1));
            services.AddSingleton<SqliteBackuper>();
            // One instance serves all four window interfaces.
            var window = new TestWindowServices();
            services.AddSingleton<IExceptionHandler>(window);
            services.AddSingleton<ILongRunningOperationManager>(window);
            services.AddSingleton<IStatusBarAccessor>(window);
            services.AddSingleton<IMessageWindowProvider>(window);
            // The factory gives null, so no test here may reach code that asks the user to pick a
            // file.
            services.AddSingleton<Func<IStorageProvider>>(() => null!);
        }).Build();
        await host.StartAsync();
        // Init is awaited here, so any CoreHost handed out is already initialized.
        await host.Services.GetRequiredService<IAdminToolsCoreInitializer>().Init();
        return new CoreHost(host);
    }

    public async ValueTask DisposeAsync()
    {
        // The host is stopped before it is disposed, and the pools are cleared, so the next
        // CoreHost on the same folders finds the database file free.
        await Host.StopAsync();
        Host.Dispose();
        SqliteConnection.ClearAllPools();
    }

    /// <summary>
    /// This polls every 25 ms, 40 times per second; the default 5 seconds gives 200 checks. After
    /// the loop the condition is checked once more, and a failure shows the condition's source
    /// text.
    /// </summary>
    public static async Task Until(Func<bool> condition, int seconds = 5, [CallerArgumentExpression(nameof(condition))] string? what = null)
    {
        for (var i = 0; i < seconds * 40 && !condition(); i++)
            await Task.Delay(25);
        Assert.True(condition(), what);
    }
}

/// <summary>Scoped runtimes that pass everything to the program's runtime.</summary>
internal sealed class TestRuntimeFactory(Runtime runtime) : AdminToolsScopedRuntimeFactory
{
    /// <summary>
    /// Every scoped runtime forwards to the one program Runtime, whatever the scope.
    /// </summary>
    public override AdminToolsScopedRuntime CreateRuntime(IRuntimeLogScope? scope) => new ScopedRuntime(scope, runtime);

    private sealed class ScopedRuntime(IRuntimeLogScope? scope, Runtime runtime) : AdminToolsScopedRuntime(scope)
    {
        public override ISynchronizer Synchronizer => runtime.Synchronizer;
        public override void HandleException(Exception ex, string memberName = "", string sourceFilePath = "", int sourceLineNumber = 0) =>
            runtime.HandleException(ex, memberName, sourceFilePath, sourceLineNumber);
        public override void LogMessage(CeLogLevel logLevel, string message, string memberName = "", string sourceFilePath = "", int sourceLineNumber = 0) =>
            runtime.LogMessage(logLevel, message, memberName, sourceFilePath, sourceLineNumber);
        public override void OnDataReceived(in ReadOnlyMemory<byte> rawData) => runtime.OnDataReceived(rawData);
        public override void OnDataSend(in ReadOnlyMemory<byte> rawData) => runtime.OnDataSend(rawData);
    }
}

/// <summary>The window's services the shell forwards to; a long operation simply runs.</summary>
internal sealed class TestWindowServices : IExceptionHandler, ILongRunningOperationManager, IStatusBarAccessor, IMessageWindowProvider
{
    public bool IsLongOperationRunning => false;
    public void HandleException(Exception e) { }
    /// <summary>
    /// Progress reports are dropped, and the operation runs directly on the caller.
    /// </summary>
    public Task Run(LongRunningOperationDelegate longRunningOperation) => longRunningOperation(_ => { });
    public Task<T> Run<T>(LongRunningOperationDelegate<T> longRunningOperation) => longRunningOperation(_ => { });
    public void SetMessage(string msg, MessageType messageType) { }
    public Task ShowMessage(string message, MessageType messageType) => Task.CompletedTask;
}
