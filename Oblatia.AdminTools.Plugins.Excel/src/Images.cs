namespace Oblatia.AdminTools.Plugins.Excel;

/// <summary>
/// The command icons (SVG); blank placeholders.
/// </summary>
public static class Images
{
  public const string SavePageToExcel = "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"16\" height=\"16\" viewBox=\"0 0 16 16\"></svg>";
}

/// <summary>
/// The parameter execution state marks put on the sheets (PNG); blank placeholders.
/// </summary>
public static class Png
{
  private static readonly byte[] Blank = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");
  public static byte[] Undefined => Blank;
  public static byte[] Absent => Blank;
  public static byte[] Success => Blank;
  public static byte[] Error => Blank;
  public static byte[] Changed => Blank;
}
