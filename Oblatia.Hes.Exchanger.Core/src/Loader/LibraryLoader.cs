using System.Reflection;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.Hes.Exchanger.Core.Loader;

public static class LibraryLoader
{
    /// <summary>
    /// Loads the assemblies in the folder (not its subfolders) and creates one instance of each
    /// non-abstract class assignable to T. A constructor is chosen by its parameters: the runtime
    /// fills a Runtime parameter, the service provider (when given) the others, and optional ones
    /// keep their defaults; the one with the most parameters that can all be filled is used. A
    /// library that needs a runtime (<see cref="IRuntimeRequiredLibrary"/>) then gets it. The
    /// result is keyed by the library symbol (the type name for a T that is no
    /// <see cref="ILibrary"/>); of two libraries with one symbol the first found is kept. A file
    /// or class that fails to load or create is reported to the runtime and skipped; a folder that
    /// does not exist holds no libraries. desearilizeIfNotFoundFile is accepted for the callers
    /// that pass it; nothing in the loading depends on it.
    /// </summary>
    public static Dictionary<string, T> LoadDrivers<T>(string path, Runtime runtime, IServiceProvider? serviceProvider = null,
        bool desearilizeIfNotFoundFile = false) where T : class
    {
        var result = new Dictionary<string, T>();
        if (!Directory.Exists(path)) return result;
        var assemblies = new HashSet<Assembly>();
        foreach (var file in Directory.GetFiles(path, "*.dll").OrderBy(x => x, StringComparer.OrdinalIgnoreCase))
        {
            try
            {
                assemblies.Add(LibraryLoadContext.Shared.LoadLibrary(file));
            }
            catch (BadImageFormatException) { } // a native library, no .NET assembly
            catch (Exception ex) { runtime.HandleException(ex); }
        }

        foreach (var type in assemblies.SelectMany(GetTypes))
        {
            if (!type.IsClass || type.IsAbstract || type.ContainsGenericParameters || !typeof(T).IsAssignableFrom(type))
                continue;
            try
            {
                var library = (T)Create(type, runtime, serviceProvider);
                if (library is IRuntimeRequiredLibrary runtimeRequired)
                    runtimeRequired.Runtime = runtime;
                var symbol = (library as ILibrary)?.Symbol ?? type.FullName!;
                if (!result.TryAdd(symbol, library))
                    runtime.LogWarning($"Library {type.FullName} skipped: symbol {symbol} is already loaded");
            }
            catch (Exception ex) { runtime.HandleException(ex); }
        }
        return result;
    }

    private static IEnumerable<Type> GetTypes(Assembly assembly)
    {
        try { return assembly.GetTypes(); }
        catch (ReflectionTypeLoadException ex) { return ex.Types.OfType<Type>(); }
    }

    private static object Create(Type type, Runtime runtime, IServiceProvider? serviceProvider)
    {
        foreach (var ctor in type.GetConstructors().OrderByDescending(x => x.GetParameters().Length))
        {
            var parameters = ctor.GetParameters();
            var args = new object?[parameters.Length];
            var filled = true;
            for (var i = 0; i < parameters.Length && filled; i++)
            {
                var p = parameters[i];
                args[i] = p.ParameterType.IsInstanceOfType(runtime) ? runtime : serviceProvider?.GetService(p.ParameterType);
                if (args[i] == null && p.HasDefaultValue) args[i] = p.DefaultValue;
                else if (args[i] == null) filled = false;
            }
            if (filled) return ctor.Invoke(args);
        }
        throw new MissingMethodException($"{type.FullName} has no constructor the loader can fill");
    }
}
