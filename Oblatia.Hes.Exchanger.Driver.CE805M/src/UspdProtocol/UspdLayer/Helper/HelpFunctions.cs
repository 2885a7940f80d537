/*
 * Extension that lazily splits a sequence into consecutive chunks of splitCount items, default 10;
 * the final chunk may be shorter.
 */
using System.Collections.Generic;
using System.Linq;

namespace Oblatia.Hes.Exchanger.Driver.CE805M.UspdProtocol.UspdLayer.Helper;

public static class HelpFunctions
{
    internal static IEnumerable<IEnumerable<T>> SplitCollection<T>(this IEnumerable<T> collection, int splitCount = 10)
    {
        while (collection.Any())
        {
            yield return collection.Take(splitCount);
            collection = collection.Skip(splitCount);
        }
    }
}
