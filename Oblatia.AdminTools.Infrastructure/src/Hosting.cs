/*
 * Registers the admin tools' core services in two sets. The design-time set uses an in-memory
 * SQLite database and a default LibraryStoreConfig. The runtime set uses library folders under the
 * static app directory and adds an in-memory event bus. Both sets share the EF storage
 * registration. TryAdd keeps any earlier registration, so a caller can replace the runtime,
 * synchronizer, library store or configuration provider by registering its own first.
 */
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.AdminTools.Application;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.Core.Models;
using Oblatia.AdminTools.Infrastructure.LibraryStore;
using Oblatia.AdminTools.Infrastructure.Ports.Servics;
using Oblatia.AdminTools.Infrastructure.Storage;

using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

using System.Data.Common;
using System.Reflection;

namespace Oblatia.AdminTools.Infrastructure;

public static class Hosting
{
    public static IServiceCollection AddDesignTimeCoreServices(this IServiceCollection services)
    {
        services.AddLogging();
        // With Mode=Memory and Cache=Shared, SQLite keeps one shared in-memory database, but only
        // while at least one connection to it stays open.
        var contextOptions = new DbContextOptionsBuilder<AdminToolsDbContext>()
            .UseSqlite("Data Source=InMemorySample;Mode=Memory;Cache=Shared")
            .Options;
        services.AddEfAdminToolsStorage(contextOptions);
        services.TryAddSingleton(new LibraryStoreConfig());
        services.AddCoreServices();
        services.TryAddSingleton<Runtime, AdminToolsRuntime>();
        services.TryAddSingleton<ISynchronizer, AdminToolsSynchronizer>();
        services.TryAddSingleton<IAdminToolsLibraryStore, LibraryStoreDefault>();
        services.TryAddSingleton<IDeviceConfigurationProvider, DeviceConfigurationProvider>();
        return services;
    }

    public static IServiceCollection AddAdminToolsCoreServices(
        this IServiceCollection services,
        IApplicationDirectories appDirs,
        DbContextOptions<AdminToolsDbContext> dbContextOptions
        )
    {
        services.AddLogging();
        services.AddEfAdminToolsStorage(dbContextOptions);
        var rootPath = appDirs.Static;

        // For example, Static = C:\App gives C:\App\ATLIBS\PROTO for protocol libraries.
        services.TryAddSingleton(new LibraryStoreConfig
        {
            DevicesLibsPath = Path.Combine(rootPath, "ATLIBS", "DEVICES"),
            DevicesUILibsPath = Path.Combine(rootPath, "ATLIBS", "DEVICESUI"),
            ChannelsLibsPath = Path.Combine(rootPath, "ATLIBS", "CHANNELS"),
            ProtocolsLibsPath = Path.Combine(rootPath, "ATLIBS", "PROTO"),
        });

        services.AddCoreServices();

        // The hosted service and IAdminToolsEventBus both resolve this one concrete singleton, so
        // the started service and the injected bus are the same object.
        services.AddSingleton<InMemoryEventBus>();
        services.AddHostedService(sp => sp.GetRequiredService<InMemoryEventBus>());
        services.AddSingleton<IAdminToolsEventBus>(sp => sp.GetRequiredService<InMemoryEventBus>());
        // The appDirs argument is used only for the library paths above. Here AppDirs is
        // registered only if no IApplicationDirectories was registered already.
        services.TryAddSingleton<IApplicationDirectories, AppDirs>();
        services.TryAddSingleton<Runtime, AdminToolsRuntime>();
        services.TryAddSingleton<ISynchronizer, AdminToolsSynchronizer>();
        services.TryAddSingleton<IAdminToolsLibraryStore, LibraryStoreDefault>();
        services.TryAddSingleton<IDeviceConfigurationProvider, DeviceConfigurationProvider>();
        return services;
    }

    public static IServiceCollection AddEfAdminToolsStorage(
        this IServiceCollection services,
        DbContextOptions<AdminToolsDbContext> options)
    {
        // Registered before AddDbContext and AddDbContextFactory, so the context and the factory
        // are built from this options object.
        services.AddSingleton(options);

        // Регистрация контекста БД
        services.AddDbContext<AdminToolsDbContext>();
        services.AddDbContextFactory<AdminToolsDbContext>(lifetime: ServiceLifetime.Singleton);

        // Реестр спецификаций (EF-спецификации)
        services.AddSingleton<EfSpecificationsRegistry>();

        // Провайдеры настроек
        services.AddSingleton<IKeyValueStoreProvider, KeyValueStoreProvider>();

        // Регистрация обобщённых запросов
        foreach (var type in Assembly.GetExecutingAssembly().GetTypes().Where(IsEfSpecification))
            services.AddSingleton(typeof(ISpecification), type);

        services.AddScoped<IAdminToolsStorage>(sp =>
        {
            var db = sp.GetRequiredService<AdminToolsDbContext>();
            var registry = sp.GetRequiredService<EfSpecificationsRegistry>();
            // Each scope gets a storage over that scope's context, created as read-only.
            return new EfAdminToolsStorage(db, registry, readonlyStorage: true);
        });

        // Only concrete, non-interface types in this assembly that implement ISpecification and
        // carry EfSpecificationAttribute qualify. Each one becomes another ISpecification
        // singleton, so resolving IEnumerable<ISpecification> returns them all.
        bool IsEfSpecification(Type it) =>
            !it.IsAbstract &&
            it.IsAssignableTo(typeof(ISpecification)) &&
            !it.IsInterface &&
            it.GetCustomAttribute<EfSpecificationAttribute>() != null;

        services.AddSingleton<IAdminToolsStorageFactory, EfAdminToolsStorageFactory>();
        services.AddSingleton<IInitializer, EfAdminToolsStorageInitializer>();

        return services;
    }
}
