using ClosedXML.Excel;

namespace Oblatia.AdminTools.Plugins.Excel;

/// <summary>
/// The look of a table on a sheet: the Excel table style and the fill of its caption.
/// </summary>
public class TableTheme(XLTableTheme xlTheme, XLColor captionBackgroundColor)
{
  public static readonly TableTheme None = new(XLTableTheme.None, XLColor.NoColor);
  public static readonly TableTheme Blue = new(XLTableTheme.TableStyleLight9, XLColor.LightSteelBlue);
  public static readonly TableTheme Violet = new(XLTableTheme.TableStyleLight12, XLColor.Lavender);

  public XLTableTheme XLTheme { get; } = xlTheme;
  public XLColor CaptionBackgroundColor { get; } = captionBackgroundColor;
}
