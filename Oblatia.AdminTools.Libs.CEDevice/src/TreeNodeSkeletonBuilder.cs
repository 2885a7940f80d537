/*
 * Collects root node builders in the order AddNode is called and turns them into a TreeSkeleton;
 * each node builder receives a reference back to this builder.
 */
using System.Linq;

namespace Oblatia.AdminTools.Libs.CEDevice;

public class TreeNodeSkeletonBuilder
{
    private List<TreeNodeLeafBuilder> _rootLeaf = [];

    private TreeNodeSkeletonBuilder()
    {
    }

    public static TreeNodeSkeletonBuilder Create()
    {
        return new TreeNodeSkeletonBuilder();
    }

    public TreeNodeLeafBuilder AddNode(string symbol, byte[]? icon = null)
    {
        var leaf = new TreeNodeLeafBuilder(symbol, icon, this);
        _rootLeaf.Add(leaf);
        return leaf;
    }

    public TreeSkeleton Build()
    {
        return new TreeSkeleton([.. _rootLeaf.Select(x => x.Build())]);
    }
}
