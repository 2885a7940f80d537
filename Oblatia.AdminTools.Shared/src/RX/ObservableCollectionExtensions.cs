/*
 * Attaches a handler to a collection's CollectionChanged event through the
 * INotifyCollectionChanged interface and returns a Disposer that detaches the same handler.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Oblatia.AdminTools.Shared.RX
{
    public static class ObservableCollectionExtensions
    {
        public static IDisposable OnChanged<T>(this ObservableCollection<T> source, NotifyCollectionChangedEventHandler onCollectionChanged)
        {
            INotifyCollectionChanged collectionChanged = source;
            collectionChanged.CollectionChanged += onCollectionChanged;

            return new Disposer(() => collectionChanged.CollectionChanged -= onCollectionChanged);
        }
    }
}
