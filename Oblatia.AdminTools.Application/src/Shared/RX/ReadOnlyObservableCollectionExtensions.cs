/*
 * Attaches a handler to CollectionChanged on a ReadOnlyObservableCollection and returns an
 * Unsubscriber that detaches the same delegate on Dispose.
 */
using System;
using System.Collections.Specialized;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Application.Shared.RX
{
    public static class ReadOnlyObservableCollectionExtensions
    {
        public static IDisposable OnChanged<T>(this ReadOnlyObservableCollection<T> source, NotifyCollectionChangedEventHandler onCollectionChanged)
        {
            // The cast is needed because ReadOnlyObservableCollection exposes CollectionChanged
            // publicly only through INotifyCollectionChanged.
            var s = (INotifyCollectionChanged)source;

            s.CollectionChanged += onCollectionChanged;

            return new Unsubscriber(() => s.CollectionChanged -= onCollectionChanged);
        }
    }
}
