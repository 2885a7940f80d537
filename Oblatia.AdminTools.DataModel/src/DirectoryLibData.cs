namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// The library an element of the net was made from, and the pages of its settings.
/// </summary>
public class DirectoryLibData(DirectoryLibraryFs directoryLibFs)
{
    public DirectoryLibraryFs DirectoryLibFs { get; } = directoryLibFs;

    public List<SettingsPage> SettingsPages { get; set; } = [];
}
