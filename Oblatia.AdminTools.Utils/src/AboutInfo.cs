namespace Oblatia.AdminTools.Utils;

/// <summary>
/// What the About view shows of an assembly: names, versions, build date and file hash.
/// </summary>
public class AboutInfo
{
    public string Name { get; init; } = string.Empty;
    public string Company { get; init; } = string.Empty;
    public string Copyright { get; init; } = string.Empty;
    public string Description { get; init; } = string.Empty;
    public string FileVersion { get; init; } = string.Empty;
    public string ProductVersion { get; init; } = string.Empty;
    public DateTime BuildDate { get; init; }
    public string HashAlgorithm { get; init; } = string.Empty;
    public string HashCode { get; init; } = string.Empty;
    public Dictionary<string, string>? AdditionalInfo { get; init; }
}
