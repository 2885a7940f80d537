namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Directory entry of a loaded library (device, channel or protocol) as the program lists it.
/// </summary>
public class DirectoryLibraryFs
{
    public LibraryType LibraryType { get; set; }
    public string Symbol { get; set; } = "";
    public string Caption { get; set; } = "";
    public string Description { get; set; } = "";
    public string TagDesc { get; set; } = "";

    /// <summary>
    /// Library image (an SKImage built by the host); null when the library has no icon.
    /// </summary>
    public object? Image { get; set; }

    public override string ToString() => Caption;
}
