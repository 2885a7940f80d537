using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Avalonia.Threading;

namespace AdminTools.Common.Utils;

/// <summary>
/// A copy of a collection the core changes from any thread, kept in step on the UI thread so that
/// the views can show it.
/// </summary>
public class UiCollection<T> : ObservableCollection<T>
{
    private readonly IEnumerable<T> _source;

    public UiCollection(IEnumerable<T> source)
    {
        _source = source;
        Sync();
        if (source is INotifyCollectionChanged observable)
            observable.CollectionChanged += (_, _) => Dispatcher.UIThread.Post(Sync);
    }

    private void Sync()
    {
        List<T> items;
        try
        {
            items = _source.ToList();
        }
        catch (InvalidOperationException)
        {
            // The core changed the source while it was copied; its change event brings another sync.
            return;
        }
        for (var i = Count - 1; i >= 0; i--)
            if (!items.Contains(this[i])) RemoveAt(i);
        foreach (var item in items.Where(x => !Contains(x)))
            Add(item);
    }
}
