/*
 * Registers the plugin shell in a dependency-injection container: a ShellConfig built from
 * services the host has already registered, plus one Shell and one ShellPorts behind IShell and
 * IShellPorts.
 */
using System;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.PluginSDK.Abstractions;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Logging;

namespace Oblatia.AdminTools.PluginShell;

public static class Hosting
{
    public static IServiceCollection AddDefaultShell(this IServiceCollection services, string appName, string appVersion)
    {
        // TryAdd keeps any ShellConfig registered earlier, and the factory runs only on first
        // resolve, so every service it requests must be registered by then or GetRequiredService
        // throws.
        services.TryAddSingleton(sp =>
            new ShellConfig
            (
                appName,
                appVersion,
                sp.GetRequiredService<IApplicationDirectories>(),
                sp.GetRequiredService<ILoggerFactory>(),
                sp.GetRequiredService<Func<Avalonia.Platform.Storage.IStorageProvider>>(),
                sp.GetRequiredService<IExceptionHandler>(),
                sp.GetRequiredService<ILongRunningOperationManager>(),
                sp.GetRequiredService<IStatusBarAccessor>(),
                sp.GetRequiredService<IMessageWindowProvider>()
            )
        );
        services.TryAddSingleton<IShell,Shell>();
        services.TryAddSingleton<IShellPorts, ShellPorts>();
        return services;
    }
}
