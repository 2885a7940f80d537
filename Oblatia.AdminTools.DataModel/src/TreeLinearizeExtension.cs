namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Depth-first (pre-order) walks over trees given by a children selector.
/// </summary>
public static class TreeLinearizeExtension
{
    /// <summary>
    /// Walks root first, then the children left to right. An explicit stack keeps deep trees off
    /// the call stack. The walk is lazy: children are read only as items are yielded.
    /// </summary>
    public static IEnumerable<T> Linearize<T>(this T root, Func<T, IEnumerable<T>> children)
    {
        var stack = new Stack<T>();
        stack.Push(root);
        while (stack.Count > 0)
        {
            var item = stack.Pop();
            yield return item;
            // Children are pushed in reverse so the first one pops first. A with children B and C
            // yields A, B, C. A node reachable twice is yielded twice, and a cycle never ends.
            foreach (var child in Enumerable.Reverse(children(item).ToArray()))
                stack.Push(child);
        }
    }

    public static IEnumerable<T> LinearizeTree<T>(this IEnumerable<T> roots, Func<T, IEnumerable<T>> children)
        => roots.SelectMany(x => x.Linearize(children));
}
