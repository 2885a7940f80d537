/*
 * Builds a device's node tree from a map of node attributes to page types. Build creates a root
 * captioned and keyed by the root key. For each attribute path it walks the path segment by
 * segment, reusing existing children and creating missing ones with localized captions. When the
 * path's type has a library key, it attaches that page from the configuration to the final node.
 * At the end the children at every level are sorted by symbol.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.Hes.Exchanger.Core;
using System.Reflection;

namespace Oblatia.AdminTools.Libs.CEDevice.Internal;

public class TreeNodeBuilder
{
    private string _rootNodeKey;
    private Dictionary<AtNodeAttribute, Type> _pagesPaths;
    private ICEStringLocalizer _stringLocalizer;

    public TreeNodeBuilder(string rootNodeKey, Dictionary<AtNodeAttribute, Type> pagesPaths, ICEStringLocalizer stringLocalizer)
    {
        _rootNodeKey = rootNodeKey;
        _pagesPaths = pagesPaths;
        _stringLocalizer = stringLocalizer;
    }
    public TreeNode Build(CEDeviceConfiguration configuration)
    {
        var tree = new TreeNode
        {
            Caption = _stringLocalizer[_rootNodeKey],
            Symbol = _rootNodeKey
        };

        foreach (var kvp in _pagesPaths)
        {
            BuildSubtree(kvp.Key.Value, tree, configuration);
        }

        Sort(tree);

        return tree;
    }

    /// <summary>
    /// Строит поддерево по заданному пути и добавляет в заданный узел дерева
    /// </summary>
    private void BuildSubtree(string path, TreeNode node, CEDeviceConfiguration configuration)
    {
        var pathElements = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
        var currentNode = node;
        // Entries that share a path all resolve to whichever one the dictionary enumerates first.
        var targetType = _pagesPaths.FirstOrDefault(x => x.Key.Value == path);
        var nodeType = targetType.Key.TreeNodeType;

        // Переходим от корневого узла к поддереву путем создания отсутствующих элементов
        foreach (var symbol in pathElements)
        {
            var caption = _stringLocalizer[symbol];
            // Segments equal to the current symbol are skipped: with root key "Dev", the path
            // "Dev/Info/Clock" adds Info under the root and Clock under Info.
            if (symbol == currentNode.Symbol) // Узел совпадает с текущим
                continue;

            // The child list is created lazily. A node created by an earlier path keeps the node
            // type it was given then.
            var node_ = (currentNode.TreeNodes ??= new()).FirstOrDefault(x => x.Symbol == symbol);
            if (node_ == null)
            {
                // Если целевой узел ещё не создан. Создаём новый и добавляем в родительский
                node_ = new TreeNode
                {
                    Caption = caption,
                    TreeNodesType = nodeType,
                    Symbol = symbol
                };
                currentNode.TreeNodes!.Add(node_);
            }

            currentNode = node_;
        }

        if (targetType.Value != null)
        {
            var pageKeyAttr = targetType.Value.GetCustomAttribute<AtLibraryKeyAttribute>();

            if (pageKeyAttr is not null)
            {
                // The configuration must hold a page under the library key.
                currentNode.PageObj = configuration.Pages[pageKeyAttr.Value];
                currentNode.TreeNodesType = targetType.Key.TreeNodeType;
                // The node passed in, always the root here, also takes this type, so after Build
                // it carries the type of the last path that attached a page.
                node.TreeNodesType = targetType.Key.TreeNodeType;
            }
        }
    }

    /// <summary>
    /// Сортирует дочерние элементы
    /// </summary>
    private void Sort(TreeNode node)
    {
        if (node.TreeNodes != null && node.TreeNodes.Count > 0)
        {
            node.TreeNodes.SortObservable(x => x.Symbol);
            foreach (var n in node.TreeNodes)
            {
                Sort(n);
            }
        }
    }
}
