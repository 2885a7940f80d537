using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.Core.Models;

namespace Oblatia.AdminTools.Application.Shared;

/// <summary>
/// The stored record of a library (kind and symbol), made on its first use.
/// </summary>
internal static class StoredLibraries
{
    public static RefLibrary FindOrAdd(IAdminToolsStorage storage, LibraryType type, string symbol)
    {
        var library = storage.Libraries.Values.FirstOrDefault(x => x.Type == type && x.Name == symbol);
        if (library is null)
        {
            library = new RefLibrary { Id = Guid.NewGuid(), Type = type, Name = symbol };
            storage.Libraries.Add(library);
        }
        return library;
    }
}
