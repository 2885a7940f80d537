using System.Globalization;

namespace AdminTools.Common;

/// <summary>
/// Settings of the desktop program: the languages its window offers.
/// </summary>
public class AppSettings
{
    public IReadOnlyList<CultureInfo> Cultures { get; } = [new("en"), new("ru")];
}
