/*
 * Immutable four-sided spacing. With two values, horizontal sets Left and Right and vertical sets
 * Top and Bottom. One value, or an implicit int, sets all four sides.
 */
namespace Oblatia.AdminTools.DataModel.AbstractUI;

public readonly struct Space
{
    public readonly int Top;
    public readonly int Bottom;
    public readonly int Left;
    public readonly int Right;

    public Space(int around) : this(around, around) { }

    public Space(int horizontal, int vertical) : this(horizontal, vertical, horizontal, vertical) { }

    /// <summary>
    /// The arguments run left, top, right, bottom, which is not the order of the fields.
    /// </summary>
    public Space(int left, int top, int right, int bottom)
    {
        Top = top;
        Bottom = bottom;
        Left = left;
        Right = right;
    }

    public static implicit operator Space(int value) => new(value);
}
