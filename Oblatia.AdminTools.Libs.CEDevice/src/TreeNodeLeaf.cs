/*
 * One skeleton node: its symbol, optional icon and ordered child nodes.
 */
namespace Oblatia.AdminTools.Libs.CEDevice;

public class TreeNodeLeaf
{
    public required string Symbol { get; init; }
    public byte[]? Icon { get; set; }
    public IReadOnlyList<TreeNodeLeaf> Children { get; init; } = [];
}
