namespace Oblatia.AdminTools.DataModel.AbstractUI;

/// <summary>
/// Вертикальное выравнивание. Лаконичное.
/// </summary>
public enum VerticalAlignmentType : byte
{
    None = 0,
    Top,
    Center,
    Bottom,
    /// <summary>
    /// Stretch is 255, outside the contiguous positional range 1 to 3.
    /// </summary>
    Stretch = 255,
    // Names callers use for the members above.
    CenterMask = Center
}
