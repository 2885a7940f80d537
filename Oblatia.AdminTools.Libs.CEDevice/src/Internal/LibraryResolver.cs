/*
 * Holds the shared library file system, localizer and runtime, and for each request builds a new
 * version resolver from them plus the target assembly, version and extra scan assemblies. The
 * service registration callback from ConfigureServices is only read at resolve time, so it must be
 * set before resolving; a later call replaces the earlier callback and returns the same resolver
 * for chaining.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Reflection;

namespace Oblatia.AdminTools.Libs.CEDevice.Internal;

public class LibraryResolver
{
    private readonly DeviceLibraryFs _atLibraryFs;
    private readonly ICEStringLocalizer _stringLocalizer;
    private readonly Runtime _runtime;
    private Action<IServiceCollection>? _serviceConfig;

    public LibraryResolver(
        DeviceLibraryFs atLibraryFs,
        ICEStringLocalizer stringLocalizer,
        Runtime runtime
    )
    {
        _runtime = runtime;
        _atLibraryFs = atLibraryFs;
        _stringLocalizer = stringLocalizer;
    }

    public CEDeviceConfiguration ResolveDeviceConfigurationFromAssembly(
          Assembly assembly,


          DeviceVersion version,
          params Assembly[] additionalScanAssemblies)
    {
        var versionResolver = new LibraryVersionResolver(
            _atLibraryFs,
            _stringLocalizer,
            _runtime,
            assembly,
            version,
            _serviceConfig,
            additionalScanAssemblies);
        return versionResolver.Resolve();
    }

    public LibraryResolver ConfigureServices(Action<IServiceCollection> config)
    {
        _serviceConfig = config;
        return this;
    }
}
