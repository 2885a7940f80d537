/*
 * Tracks favorite group symbols per UI library, lets callers add, remove and read them, and raises
 * Changed with the library whose favorites changed.
 */
using Oblatia.AdminTools.DataModel.Common.UILib;

namespace Oblatia.AdminTools.Core.Abstractions;

public interface IDeviceFavoriteGroupsRegistry
{
    void AddToFavorite(AtLibraryUI library, string groupSymbol);
    void RemoveFavorite(AtLibraryUI library, string groupSymbol);

    IEnumerable<string> GetFavorite(AtLibraryUI library);


    event EventHandler<ChangedEventArgs> Changed;

    public record ChangedEventArgs(AtLibraryUI ChangedLibrary);
}
