/*
 * Fluent builder for a tree of leaf nodes that share one skeleton builder, so Commit can hand
 * control back to it from any depth. Build turns the builder tree into TreeNodeLeaf objects
 * recursively, keeping children in the order they were added.
 */
namespace Oblatia.AdminTools.Libs.CEDevice;

public class TreeNodeLeafBuilder
{
    private readonly TreeNodeSkeletonBuilder _skeletonBuilder;
    private string _symbol;
    private byte[] _icon;

    private List<TreeNodeLeafBuilder> _children = new List<TreeNodeLeafBuilder>();

    public TreeNodeLeafBuilder(string symbol, byte[] icon, TreeNodeSkeletonBuilder skeletonBuilder)
    {
        _symbol = symbol;
        _icon = icon;
        _skeletonBuilder = skeletonBuilder;
    }

    public TreeNodeLeafBuilder WithChild(string symbol, byte[] icon = null, Action<TreeNodeLeafBuilder> childrenConfig = null)
    {
        var childBuilder = new TreeNodeLeafBuilder(symbol, icon, _skeletonBuilder);
        // The callback runs before the child is added, so it shapes that child's own subtree.
        // Chained WithChild calls on the returned builder add siblings.
        childrenConfig?.Invoke(childBuilder);
        _children.Add(childBuilder);
        return this;
    }

    internal TreeNodeLeaf Build()
    {
        var children = new List<TreeNodeLeaf>();
        foreach (var childBuilder in _children)
            children.Add(childBuilder.Build());
        return new TreeNodeLeaf()
        {
            Symbol = _symbol, Icon = _icon, Children = children,
        };
    }

    public TreeNodeSkeletonBuilder Commit()
    {
        return _skeletonBuilder;
    }
}
