/*
 * Immutable pair of integer coordinates; the one-argument constructor sets X and Y to the same
 * value.
 */
namespace Oblatia.AdminTools.DataModel.LogicalUI;

public struct Position
{
    public readonly int X;
    public readonly int Y;

    public Position(int x, int y)
    {
        X = x;
        Y = y;
    }
    public Position(int pos):this(pos, pos){}
}
