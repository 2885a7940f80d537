/*
 * Extension that sorts an ObservableCollection in place by a key, so the same instance holds the
 * new order.
 */
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CEDevice.Helpers;

#nullable disable
public static class ObservableCollectionEx
{
    public static void SortObservable<T,TKey>(this ObservableCollection<T> self,Func<T,TKey> propertySelector)
    {
        var ordered = self.OrderBy(propertySelector);
        // The ordered items are copied before Clear, because OrderBy is lazy and would otherwise
        // read the emptied collection.
        var sortedCollection = new ObservableCollection<T>(ordered);
        self.Clear();

        foreach (var item in sortedCollection)
        {
            self.Add(item);
        }
    }
}
#nullable enable
