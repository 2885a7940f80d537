/*
 * Debounces events: each call records the newest sender and arguments and restarts a one-shot
 * timer, so the action runs once, on a timer thread, with the last pair of a burst.
 */
namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Shared
{
    /// <summary>
    /// Passes on the last of a burst of events once no new event has come for the given interval.
    /// </summary>
    public class Throttle<T>
    {
        private readonly Action<object, T> _action;
        private readonly TimeSpan _interval;
        private readonly object _sync = new();
        private Timer _timer;
        private object _sender;
        private T _args;

        public Throttle(Action<object, T> action, TimeSpan interval)
        {
            _action = action;
            _interval = interval;
        }

        public void ProcessEvent(object sender, T args)
        {
            lock (_sync)
            {
                _sender = sender;
                _args = args;
                _timer ??= new Timer(_ => Fire());
                // Resetting the due time on every call pushes the firing back, and the infinite
                // period keeps the timer from repeating.
                _timer.Change(_interval, Timeout.InfiniteTimeSpan);
            }
        }

        private void Fire()
        {
            object sender;
            T args;
            lock (_sync)
            {
                sender = _sender;
                args = _args;
            }
            // The action is called outside the lock, so an event arriving meanwhile is not
            // blocked.
            _action(sender, args);
        }
    }
}
