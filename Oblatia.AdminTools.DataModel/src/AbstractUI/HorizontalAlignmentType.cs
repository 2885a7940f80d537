namespace Oblatia.AdminTools.DataModel.AbstractUI;

/// <summary>
/// Горизонтальное выравнивание. Лаконичное.
/// </summary>
public enum HorizontalAlignmentType : byte
{
    None = 0,
    Left,
    Center,
    Right,
    /// <summary>
    /// Stretch is 255, the byte maximum, set apart from the positional values 1 to 3.
    /// </summary>
    Stretch = 255,
    // Names callers use for the members above.
    Fill = Stretch, FillRelativeToContentLayoutMask = Stretch,
    DefinedByOutDimensions = None
}
