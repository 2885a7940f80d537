/*
 * Collects disposables under a lock and disposes all of them at once, in reverse order of
 * addition. An item that is already present, by equality, is not added a second time.
 */
using System.Collections.Concurrent;

namespace Oblatia.AdminTools.Shared.RX
{
    public class DisposableContainer : IDisposable
    {
        public DisposableContainer Add(Action onDispose)
        {
            // Each call wraps the action in a new Disposer, so adding the same action twice makes
            // it run twice.
            return Add(new Disposer(onDispose));
        }

        public DisposableContainer Add(IDisposable disposable)
        {
            lock (_syncRoot)
            {
                if (Items.Contains(disposable) == false)
                    Items.Add(disposable);
            }

            return this;
        }

        public DisposableContainer AddRange(params IDisposable[] disposables)
        {
            if (disposables == null
                || disposables.Length == 0)
                return this;

            foreach (var item in disposables)
                Add(item);

            return this;
        }

        public void Remove(IDisposable disposable)
        {
            lock (_syncRoot)
                Items.Remove(disposable);
        }



        /// <summary>
        /// The container is emptied, not closed, so items added afterwards are accepted and
        /// disposed by a later call.
        /// </summary>
        public void Dispose()
        {
            lock(_syncRoot)
            {
                while (Items.Count > 0)
                { 
                    // Taking the last item disposes items in reverse order of addition. An
                    // exception from one item is swallowed so the rest are still disposed, and
                    // each item is removed whether it threw or not.
                    var item = Items[^1];
                    try
                    {
                        item.Dispose();
                    }
                    catch (Exception)
                    {
                    }
                    Items.Remove(item);
                }
            }
        }

        private readonly Lazy<List<IDisposable>> _items = new(() => new());
        private readonly object _syncRoot = new();
        private List<IDisposable> Items => _items.Value;
    }
}
