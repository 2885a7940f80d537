/*
 * Adapts up to three callbacks to IObserver<T>; any callback left null is skipped.
 */
namespace Oblatia.AdminTools.Shared.RX
{
    public class Observer
    {
        public static IObserver<T> Create<T>(Action<T> onNext)
        {
            return new Observer<T>(onNext);
        }
    }

    public class Observer<T> : IObserver<T>
    {
        /// <summary>
        /// Observer.Create&lt;T&gt;(onNext) builds through this constructor, leaving the error and
        /// completion callbacks null.
        /// </summary>
        public Observer(Action<T> onNext) : this(onNext, null, null)
        { }

        /// <summary>
        /// Every callback is optional; with none given, every notification is ignored.
        /// </summary>
        public Observer(Action<T>? onNext = null, Action<Exception>? onError = null, Action? onComplete = null)
        {
            _onNext = onNext;
            _onError = onError;
            _onComplete = onComplete;
        }

        public void OnNext(T value)
        {
            _onNext?.Invoke(value);
        }

        public void OnError(Exception error)
        {
            _onError?.Invoke(error);
        }

        public void OnCompleted()
        {
            _onComplete?.Invoke();
        }

        private readonly Action<T>? _onNext;
        private readonly Action<Exception>? _onError;
        private readonly Action? _onComplete;
    }
}
