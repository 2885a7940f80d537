/*
 * Provides an isolated, unloadable assembly load context for one plugin DLL. Dependencies resolve
 * from the plugin's own deps file, while the SDK assembly is shared with the host.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using Oblatia.AdminTools.PluginSDK.Abstractions;

namespace Oblatia.AdminTools.PluginManager;

public class PluginLoadContext : AssemblyLoadContext
{
    private readonly Assembly _interfaceAssembly;
    private readonly string _pluginDllPath;
    private readonly string _pluginName;
    private readonly AssemblyDependencyResolver _resolver;

    /// <summary>
    /// The true argument makes the context collectible, so its assemblies can be unloaded later.
    /// </summary>
    public PluginLoadContext(string pluginName, string pluginDllPath) : base(pluginName, true)
    {
        _pluginName = pluginName;
        _pluginDllPath = pluginDllPath;
        // A bare file name such as "a.dll" has an empty directory part, so the constructor throws.
        ArgumentException.ThrowIfNullOrWhiteSpace(Path.GetDirectoryName(_pluginDllPath), "pluginDir");

        _resolver = new AssemblyDependencyResolver(pluginDllPath);
        _interfaceAssembly = typeof(IShell).Assembly;
    }

    protected override Assembly? Load(AssemblyName assemblyName)
    {
        // Returns the host's copy of the assembly containing IShell, so SDK types are identical on
        // both sides.
        if (_interfaceAssembly.GetName().Name == assemblyName.Name) //избегаем проблем с каст
            return _interfaceAssembly;

       var assemblyPath = _resolver.ResolveAssemblyToPath(assemblyName);
        if (assemblyPath != null)
            return LoadFromAssemblyPath(assemblyPath);

        // When the plugin's deps file does not resolve the name, falls back to assemblies already
        // loaded in the default context.
        return Default.Assemblies.FirstOrDefault(x => x.GetName() == assemblyName);
    }

    protected override nint LoadUnmanagedDll(string unmanagedDllName)
    {
        var libraryPath = _resolver.ResolveUnmanagedDllToPath(unmanagedDllName);
        if (!string.IsNullOrWhiteSpace(libraryPath) && File.Exists(libraryPath))
        {
            return LoadUnmanagedDllFromPath(libraryPath);
        }

        // A zero handle lets the runtime continue with its default native library probing.
        return IntPtr.Zero;
    }
}
