using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Shared.Collections
{
    public static class ObservableCollectionExtensions
    {
        /// <summary>
        /// A new collection holding the items, in order.
        /// </summary>
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> items) => new(items);
    }
}
