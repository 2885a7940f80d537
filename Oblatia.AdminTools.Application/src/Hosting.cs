/*
 * Registers the application core in a dependency-injection container by scanning this assembly
 * with reflection. The candidate classes are collected once. Handlers and core services become
 * singletons that are also reachable through each of their handler contracts and through the init
 * interface. Every initializer is added to a list, and each ISingletonServiceOf<T> implementer is
 * bound to T. Fixed registrations follow; because they use TryAdd, a service the host registered
 * earlier keeps its own registration.
 */
using System.Reflection;
using Oblatia.AdminTools.Application.Features.ApplicationRootState;
using Oblatia.AdminTools.Application.Features.Channels;
using Oblatia.AdminTools.Application.Features.DeviceLibrary;
using Oblatia.AdminTools.Application.Features.Jobs;
using Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Exchange;
using Oblatia.AdminTools.Application.Features.Scenarios.Abstraction;
using Oblatia.AdminTools.Application.Features.Scenarios.Services;
using Oblatia.AdminTools.Application.Features.Sessions;
using Oblatia.AdminTools.Application.Shared;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib.ExtensionPoint;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace Oblatia.AdminTools.Application;

public static class Hosting
{
    /// <summary>
    /// Registers the core: the facade, its config and initializer, and every handler, initializer,
    /// store and service of this assembly (found by their marker interfaces). Storage, library store,
    /// runtime, event bus and device configuration provider come from the host (Infrastructure).
    /// </summary>
    public static IServiceCollection AddCoreServices(this IServiceCollection services)
    {
        // Compiler-generated classes, such as closures and async state machines, are skipped, as
        // are open generic types, which cannot be constructed directly.
        var types = typeof(Hosting).Assembly.GetTypes()
            .Where(x => x.IsClass && !x.IsAbstract && !x.ContainsGenericParameters && x.GetCustomAttribute<System.Runtime.CompilerServices.CompilerGeneratedAttribute>() == null)
            .ToList();

        foreach (var type in types.Where(x => x.IsAssignableTo(typeof(IOperationHandler)) || x.IsAssignableTo(typeof(ICoreService))))
        {
            services.TryAddSingleton(type);
            // The factory returns the concrete singleton, so one object serves the class and every
            // handler contract. The bare IOperationHandler marker itself is not registered.
            foreach (var contract in type.GetInterfaces().Where(x => x != typeof(IOperationHandler) && x.IsAssignableTo(typeof(IOperationHandler))))
                services.AddSingleton(contract, sp => sp.GetRequiredService(type));
            if (type.IsAssignableTo(typeof(ICoreServiceWithInit)))
                services.AddSingleton(typeof(ICoreServiceWithInit), sp => sp.GetRequiredService(type));
        }

        // AddSingleton is used rather than TryAdd so that all initializers are kept and resolving
        // IEnumerable<IInitializer> yields each of them.
        foreach (var type in types.Where(x => x.IsAssignableTo(typeof(IInitializer))))
            services.AddSingleton(typeof(IInitializer), type);

        // For example, a class implementing ISingletonServiceOf<Foo> becomes the implementation of
        // Foo. If two classes name the same service, TryAdd keeps the first one registered.
        foreach (var type in types)
            foreach (var contract in type.GetInterfaces().Where(x => x.IsGenericType && x.GetGenericTypeDefinition() == typeof(ISingletonServiceOf<>)))
                services.TryAddSingleton(contract.GetGenericArguments()[0], type);

        services.TryAddSingleton<IHandlersProvider, HandlersProvider>();
        services.TryAddSingleton<ILocalizedStringsProvider, LocalizedStringsProvider>();
        services.TryAddSingleton<IJobsService, JobsService>();
        // Forwarding to ApplicationRootStateService means the interface and
        // ApplicationRootStateInitializer, which takes the concrete class, share one State.
        services.TryAddSingleton<IApplicationRootStateProvider>(sp => sp.GetRequiredService<ApplicationRootStateService>());
        services.TryAddSingleton<IDeviceLibraryExtensionRegistry, DeviceLibraryExtensionRegistry>();
        services.TryAddSingleton<IAtNetChannelService, AtNetChannelService>();
        services.TryAddSingleton<IDeviceSessionsManager, DeviceSessionsManager>();
        services.TryAddSingleton<IExchangeJobHandler, ExchangeJobHandler>();
        services.TryAddSingleton<IScenarioExchange, ScenarioJsonExchange>();
        services.TryAddSingleton<IAdminToolsCoreConfig, AdminToolsCoreConfig>();
        services.TryAddSingleton<IAdminToolsCore, AdminToolsCore>();
        services.TryAddSingleton<IAdminToolsCoreInitializer, AdminToolsCoreBootstrap>();
        return services;
    }
}
