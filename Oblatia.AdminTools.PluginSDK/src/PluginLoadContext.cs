/*
 * Loads a plugin and its dependencies into a collectible load context of its own, named after the
 * plugin, so the plugin can later be unloaded. Managed and native dependencies are resolved from
 * the plugin's path. The assembly that defines IShell is taken from the host, so both sides share
 * one set of contract types.
 */
using Oblatia.AdminTools.PluginSDK.Abstractions;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;

namespace Oblatia.AdminTools.PluginSDK
{
    public class PluginLoadContext : AssemblyLoadContext
    {
        private readonly Assembly _interfaceAssembly;
        private readonly string _pluginDllPath;
        private readonly string _pluginName;
        private readonly AssemblyDependencyResolver _resolver;

        public PluginLoadContext(string pluginName, string pluginDllPath) : base(pluginName, isCollectible: true)
        {
            _pluginName = pluginName;
            _pluginDllPath = pluginDllPath;

            var dllPath = Path.GetDirectoryName(_pluginDllPath);
            // Fails early when the path has no directory part: a bare "Plugin.dll" gives an empty
            // directory and throws.
            ArgumentException.ThrowIfNullOrWhiteSpace(dllPath, "pluginDir");

            // Загружаем ВСЕ транзитивные сборки для плагина.
            _resolver = new AssemblyDependencyResolver(pluginDllPath);

            _interfaceAssembly = typeof(IShell).Assembly;
        }

        protected override Assembly? Load(AssemblyName assemblyName)
        {
            // Returning the host's copy keeps IShell the same runtime type inside and outside the
            // plugin, so casts to it work.
            if (_interfaceAssembly.GetName().Name == assemblyName.Name)
                return _interfaceAssembly;

            var assemblyPath = _resolver.ResolveAssemblyToPath(assemblyName);
            if (assemblyPath != null)
                return LoadFromAssemblyPath(assemblyPath);

            return Default.Assemblies.FirstOrDefault(x => x.GetName() == assemblyName);
        }

        protected override IntPtr LoadUnmanagedDll(string unmanagedDllName)
        {
            string? unmanagedDllPath = _resolver.ResolveUnmanagedDllToPath(unmanagedDllName);

            if (!string.IsNullOrWhiteSpace(unmanagedDllPath) && File.Exists(unmanagedDllPath))
                return LoadUnmanagedDllFromPath(unmanagedDllPath);

            // Zero makes the runtime fall back to its default native library probing.
            return IntPtr.Zero;
        }
    }
}
