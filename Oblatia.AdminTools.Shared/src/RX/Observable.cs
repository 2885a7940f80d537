/*
 * A minimal subject: Observable<T> keeps a list of observers under a lock and pushes values,
 * errors and completion to a snapshot of that list. Observable.Create returns only the
 * IObservable<T> interface, so pushing needs the concrete type.
 */
namespace Oblatia.AdminTools.Shared.RX
{
    public class Observable
    {
        public static IObservable<T> Create<T>()
        {
            return new Observable<T>();
        }
    }

    public class Observable<T> : IObservable<T>
    {
        public IDisposable Subscribe(IObserver<T> observer)
        {
            lock (_syncRoot)
            {
                // Subscribing the same observer instance twice throws; the returned Disposer
                // removes the observer.
                if (_observers.Any(y => ReferenceEquals(y, observer)))
                    throw new Exception("Already listen");

                _observers.Add(observer);

                return new Disposer(() =>
                {
                    lock (_syncRoot)
                        _observers.Remove(observer);
                });
            }
        }

        public void Next(T value)
        {
            lock (_syncRoot)
            {
                // Callbacks run on a copy of the list while the lock is held, so an observer may
                // unsubscribe during OnNext, and other threads wait until delivery ends.
                foreach (var observer in _observers.ToArray())
                    observer.OnNext(value);

            }
        }

        public void Error(Exception ex)
        {
            lock (_syncRoot)
            {
                foreach (var observer in _observers.ToArray())
                    observer.OnError(ex);
            }
        }

        public void Complete()
        {
            lock (_syncRoot)
            {
                foreach (var observer in _observers.ToArray())
                    observer.OnCompleted();

                // Complete drops all observers, while Error keeps them.
                _observers.Clear();
            }
        }

        private readonly object _syncRoot = new();
        private readonly List<IObserver<T>> _observers = [];
    }
}
