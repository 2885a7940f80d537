/*
 * Attaches a handler to an ObservableCollection's CollectionChanged event and returns an
 * Unsubscriber that detaches the same delegate when disposed. This lets callers manage the
 * subscription as an IDisposable.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Oblatia.AdminTools.Application.Shared.RX
{
    public static class ObservableCollectionExtensions
    {
        public static IDisposable OnChanged<T>(this ObservableCollection<T> source, NotifyCollectionChangedEventHandler onCollectionChanged)
        {
            var s = (INotifyCollectionChanged)source;

            s.CollectionChanged += onCollectionChanged;

            return new Unsubscriber(() => s.CollectionChanged -= onCollectionChanged);
        }
    }
}
