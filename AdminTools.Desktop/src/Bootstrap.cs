using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.Infrastructure;

namespace AdminTools.Desktop;

/// <summary>
/// Collects the logging and service setup and the init tasks of the program, then builds and starts
/// the Generic Host (its hosted services, e.g. the event bus, run from then on), runs the core's
/// initializer and, after it, the init tasks in the order they were added.
/// </summary>
public class Bootstrap
{
    private readonly List<Action<HostBuilderContext, ILoggingBuilder>> _logging = [];
    private readonly List<Action<IServiceCollection>> _services = [];
    private readonly List<Func<Task>> _initTasks = [];

    public IHost? Host { get; private set; }

    public IServiceProvider Services => Host?.Services ?? throw new InvalidOperationException("The host is not started");

    public void ConfigureLogging(Action<HostBuilderContext, ILoggingBuilder> configure) => _logging.Add(configure);

    public void ConfigureServices(Action<IServiceCollection> configure) => _services.Add(configure);

    public void AddOnInitTask(Func<Task> task) => _initTasks.Add(task);

    public async Task<IServiceProvider> Start(CancellationToken cancellationToken = default)
    {
        var builder = CoreHostBuilder.CreateAtHostBuilder();
        foreach (var configure in _logging)
            builder.ConfigureLogging(configure);
        builder.ConfigureServices((_, services) =>
        {
            foreach (var configure in _services)
                configure(services);
        });
        Host = builder.Build();
        await Host.StartAsync(cancellationToken);
        await Host.Services.GetRequiredService<IAdminToolsCoreInitializer>().Init(cancellationToken);
        foreach (var task in _initTasks)
            await task();
        return Host.Services;
    }

    public async Task Stop()
    {
        if (Host is null) return;
        await Host.StopAsync();
        Host.Dispose();
        Host = null;
    }
}
