/*
 * Holds a desired order of tree nodes, identified by symbol, and rearranges a live
 * ObservableCollection of TreeNode to match, one level at a time.
 */
using Oblatia.AdminTools.DataModel;
using System.Collections.ObjectModel;
using System.Linq;

namespace Oblatia.AdminTools.Libs.CEDevice;

public class TreeSkeleton
{
    private readonly IReadOnlyList<TreeNodeLeaf> _nodes;

    public TreeSkeleton(IReadOnlyList<TreeNodeLeaf> nodes)
    {
        _nodes = nodes;
    }

    public IReadOnlyList<TreeNodeLeaf> Nodes => _nodes;

    public void SortDataModelNodes(ObservableCollection<TreeNode> tree, IReadOnlyList<TreeNodeLeaf>? leaf = null)
    {
        leaf ??= Nodes;
        var sortedNodes = new ObservableCollection<TreeNode>();
        // Each skeleton leaf claims the first remaining node with its symbol, copies a non-null
        // icon onto it, and recurses when both the leaf and the node have children.
        for (int i = 0; i < leaf.Count; i++)
        {
            var symbol = leaf[i].Symbol;
            var treeNode = tree.FirstOrDefault(x => x.Symbol == symbol);

            if (treeNode is not null)
            {
                if (leaf[i].Icon is not null)
                {
                    treeNode.Icon = leaf[i].Icon;
                }
                tree.Remove(treeNode);
                sortedNodes.Add(treeNode);

                if (leaf[i].Children.Any() is true)
                {
                    if (treeNode.TreeNodes?.Any() is true)
                    {
                        var lean = leaf[i].Children;
                        SortDataModelNodes(treeNode.TreeNodes, lean);
                    }
                }
            }
        }

        // Matched nodes are reinserted at the front in skeleton order, and unmatched ones follow
        // in their old order; e.g. tree [C, A, B] with skeleton [A, B] becomes [A, B, C].
        for (int i = 0; i < sortedNodes.Count; i++)
        {
            tree.Insert(i, sortedNodes[i]);
        }
    }
}
