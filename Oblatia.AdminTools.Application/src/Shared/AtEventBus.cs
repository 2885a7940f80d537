/*
 * An in-process publish/subscribe bus. Emit only enqueues the sender and event. A dedicated
 * background thread drains the queue in order, finds the handlers registered for the event's exact
 * runtime type and invokes them one by one. Handlers therefore run on that worker thread, after
 * Emit has returned. Each subscription is stored under its own Guid, so the Unsubscriber returned
 * by Subscribe removes only that entry.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Events;
using Oblatia.AdminTools.Core.Abstractions;
using System.Collections.Concurrent;

namespace Oblatia.AdminTools.Application.Shared
{
    public class AtEventBus : IAdminToolsEventBus
    {
        private readonly ConcurrentQueue<(object sender, object evt)> _eventsQueue = new();

        /// <summary>
        /// The outer key is the event type given to Subscribe, and the inner key is the Guid that
        /// identifies each subscription.
        /// </summary>
        private readonly ConcurrentDictionary<Type, ConcurrentDictionary<Guid, AtEventHandler>> _handlers = new();

        private readonly Thread _workerThread;

        private class SubscriptionQueueHandler
        {
            private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(0, 1);

            private IDisposable? _result;

            public required Func<IDisposable> SubscribeMethod { get; init; }

            public void Subscribe()
            {
                _result = SubscribeMethod();
                _semaphore.Release();
            }

            public IDisposable WaitForCompetition()
            {
                _semaphore.Wait();
                return _result!;
            }
        }

        private object _syncRoot = new object();

        public AtEventBus() 
        {
            // The worker is a background thread, so it does not keep the process alive, and it
            // loops for as long as the process runs.
            _workerThread = new Thread(HandleEvents);
            _workerThread.Name = "EventBus_Worker";
            _workerThread.IsBackground = true;
            _workerThread.Priority = ThreadPriority.AboveNormal;
            _workerThread.Start();
        }

        private void HandleEvents()
        {
            while (true)
            {
                Thread.Yield();
                // The loop drains every queued event and then sleeps 25 ms. An event emitted while
                // the worker sleeps can wait up to about 25 ms before its handlers run.
                while (_eventsQueue.TryDequeue(out var value))
                {
                    object? sender = null;
                    object? e = null;
                    (sender, e) = value;
                    // Lookup uses the event's exact runtime type. A handler subscribed with
                    // Subscribe<IAtEvent> or with a base event type is not called for a derived
                    // event.
                    if (_handlers.TryGetValue(e!.GetType(), out var handlers))
                    {
                        // The snapshot lets handlers subscribe or unsubscribe during dispatch
                        // without affecting the current pass.
                        var items = handlers.ToArray();
                        foreach (var h in items)
                        {
                            try
                            {
                                // An exception from a handler is discarded without logging, and
                                // dispatch continues with the next handler and the next event.
                                h.Value.Invoke(sender, e);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }

                Thread.Sleep(25);
            }
        }

        public void Emit<TEvent>(object sender, TEvent e) where TEvent : IAtEvent
        {
            _eventsQueue.Enqueue((sender, e));
        }

        public IDisposable Subscribe<TEvent>(EventHandler<TEvent> onEvent) where TEvent : IAtEvent
        {
            ArgumentNullException.ThrowIfNull(onEvent, nameof(onEvent));

            // The per-type dictionary is created once and stays in place even after all of its
            // subscriptions are removed.
            var subHandlers = _handlers.GetOrAdd(typeof(TEvent), _ => new ConcurrentDictionary<Guid, AtEventHandler>());

            var subKeyGuid = Guid.NewGuid();
            var eventHandler = AtEventHandler.Create<TEvent>(onEvent);
            var added = subHandlers.TryAdd(subKeyGuid, eventHandler);
            if (!added) throw new Exception("Subscription fail");

            // Disposing removes only this subscription's entry, and disposing again does nothing
            // because TryRemove then finds no entry.
            return new Shared.RX.Unsubscriber(() => subHandlers.TryRemove(subKeyGuid, out _));
        }

        private class AtEventHandler
        {
            private readonly Action<object, object> _handler;

            private AtEventHandler(Action<object, object> handler)
            {
                _handler = handler;
            }

            public void Invoke(object sender, object args)
            {
                _handler(sender, args);
            }

            public static AtEventHandler Create<TEventType>(EventHandler<TEventType> handler)
            {
                // Wrapping the typed delegate as Action<object, object> lets handlers for
                // different event types share one storage type, and the is check casts the event
                // back before the call.
                return new AtEventHandler((s, e) =>
                {
                    if (e is TEventType typedEvent)
                    {
                        handler(s, typedEvent);
                    }
                });
            }
        }

    }
}
