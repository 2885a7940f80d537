/*
 * Registers PluginManager as the singleton IPluginManager in the dependency injection container.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace Oblatia.AdminTools.PluginManager;

public static class Hosting
{
    public static IServiceCollection UsePlugins(this IServiceCollection services)
    {
        // TryAddSingleton leaves in place any IPluginManager registered earlier, such as
        // StubPluginManager.
        services.TryAddSingleton<IPluginManager, PluginManager>();
        return services;
    }
}
