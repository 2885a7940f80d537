/*
 * Attaches a handler to CollectionChanged and returns a Disposer that detaches it.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Oblatia.AdminTools.Shared.RX
{
    public static class ReadOnlyObservableCollectionExtensions 
    {
        public static IDisposable OnChanged<T>(this ReadOnlyObservableCollection<T> source, NotifyCollectionChangedEventHandler onCollectionChanged)
        {
            // ReadOnlyObservableCollection<T> exposes CollectionChanged publicly only through
            // INotifyCollectionChanged, so the cast is needed.
            INotifyCollectionChanged collectionChanged = source;
            collectionChanged.CollectionChanged += onCollectionChanged;

            return new Disposer(() => collectionChanged.CollectionChanged -= onCollectionChanged);
        }
    }
}
