namespace Oblatia.AdminTools.Plugins.Excel;

public static class Utility
{
  /// <summary>
  /// The base caption, or the base with the first free number ("Meter", "Meter 2", "Meter 3" ...).
  /// </summary>
  public static string GetUniqueCaption<T>(IEnumerable<T> items, Func<T, string?> caption, string baseCaption)
  {
    HashSet<string?> used = items.Select(caption).ToHashSet();
    string name = baseCaption;
    for (int i = 2; used.Contains(name); i++)
      name = $"{baseCaption} {i}";
    return name;
  }
}
