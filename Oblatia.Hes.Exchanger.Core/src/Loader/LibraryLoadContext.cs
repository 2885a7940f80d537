using System.Reflection;
using System.Runtime.Loader;

namespace Oblatia.Hes.Exchanger.Core.Loader;

/// <summary>
/// The one load context of all libraries (channels, protocols, devices, device UI, plugins), so a
/// dependency two libraries share (e.g. a device core or the DLMS stack used by both the protocol
/// and the device library) is one assembly. An assembly the host has loaded or can load itself
/// (Core, DataModel, PluginSDK, ...) always resolves to the host's copy in the default context,
/// even when a library folder holds its own copy; otherwise type checks between host and
/// library would fail. The rest is found through each library's .deps.json, then by file name in
/// the library folders.
/// </summary>
internal sealed class LibraryLoadContext : AssemblyLoadContext
{
    public static readonly LibraryLoadContext Shared = new();

    private readonly object _sync = new();
    private readonly List<AssemblyDependencyResolver> _resolvers = [];
    private readonly Dictionary<string, string> _files = new(StringComparer.OrdinalIgnoreCase);

    private LibraryLoadContext() : base("AdminTools libraries") { }

    /// <summary>
    /// Loads the library file, or returns the copy already loaded under its name.
    /// </summary>
    public Assembly LoadLibrary(string path)
    {
        var name = AssemblyName.GetAssemblyName(path);
        lock (_sync)
        {
            _files.TryAdd(name.Name!, path);
            if (File.Exists(Path.ChangeExtension(path, ".deps.json")))
                _resolvers.Add(new AssemblyDependencyResolver(path));
        }
        return LoadFromAssemblyName(name);
    }

    protected override Assembly? Load(AssemblyName assemblyName)
    {
        var hostCopy = Default.Assemblies.FirstOrDefault(x => x.GetName().Name == assemblyName.Name);
        if (hostCopy != null) return hostCopy;
        try
        {
            return Default.LoadFromAssemblyName(assemblyName);
        }
        catch (Exception ex) when (ex is FileNotFoundException or FileLoadException or BadImageFormatException) { }

        string? path;
        lock (_sync)
        {
            path = _resolvers.Select(x => x.ResolveAssemblyToPath(assemblyName)).FirstOrDefault(x => x != null);
            if (path == null) _files.TryGetValue(assemblyName.Name!, out path);
        }
        return path == null ? null : LoadFromAssemblyPath(path);
    }

    protected override IntPtr LoadUnmanagedDll(string unmanagedDllName)
    {
        string? path;
        lock (_sync)
            path = _resolvers.Select(x => x.ResolveUnmanagedDllToPath(unmanagedDllName)).FirstOrDefault(x => x != null);
        return path == null ? IntPtr.Zero : LoadUnmanagedDllFromPath(path);
    }
}
