/*
 * Converts an exchanger ILibrary into a DirectoryLibraryFs by copying its name, description,
 * symbol and tag description. The icon bytes, when present, are decoded into an SKImage, and the
 * library kind is chosen from the interfaces the library implements.
 */
namespace Oblatia.AdminTools.Core.Extensions;

using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using SkiaSharp;

public static class HesLibExtension
{
    public static DirectoryLibraryFs ToAtDirectoryLibraryFs(this ILibrary library)
    {
        return new DirectoryLibraryFs
        {
            LibraryType = GetLibraryType(library),
            Caption = library.Name,
            Description = library.Description,
            Symbol = library.Symbol,
            Image = library.LibraryIcon == null ? null : SKImage.FromEncodedData(library.LibraryIcon),
            TagDesc = library.TagDesc
        };
    }
    private static LibraryType GetLibraryType(ILibrary library)
    {
        // Order matters here: a library implementing both IChannelLibrary and IProtocolLibrary is
        // classed as Channel, and anything that matches neither falls through to Device.
        return library switch
        {
            IChannelLibrary => LibraryType.Channel,
            IProtocolLibrary => LibraryType.Protocol,
            _ => LibraryType.Device
        };
    }
}
