/*
 * Provides an in-process publish/subscribe bus that runs as a hosted service. Emit only enqueues
 * the sender and event on an unbounded channel and returns at once. A single background thread,
 * started by StartAsync, polls the channel and hands each event to the handlers registered for its
 * exact runtime type. Subscribe stores handlers per event type and returns an IDisposable that
 * removes just that one registration. Events emitted before StartAsync wait in the channel until
 * the worker runs.
 */
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Shared.RX;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Threading.Channels;

namespace Oblatia.AdminTools.Infrastructure.Ports.Servics
{
    internal sealed class InMemoryEventBus : IHostedService, IAdminToolsEventBus
    {

        /// <summary>
        /// Replaced on each start; cancelling it is what ends the worker loop and stops dispatch
        /// mid-handler list.
        /// </summary>
        private CancellationTokenSource? _cancellationTokenSource;
        /// <summary>
        /// Non-null while a worker exists; StartAsync checks it so repeated starts don't spawn a
        /// second thread.
        /// </summary>
        private Thread? _eventQueueWorker;
        private ILogger<InMemoryEventBus> _logger;



        /// <summary>
        /// Unbounded, so TryWrite in Emit never waits for space and emitters don't block; the queue
        /// can grow as long as handlers lag behind.
        /// </summary>
        private readonly Channel<EventInfo> _eventsQueue = Channel.CreateUnbounded<EventInfo>();
        /// <summary>
        /// Keyed by concrete event type; a handler subscribed to a base type or interface isn't
        /// found for a derived event, because lookup uses GetType().
        /// </summary>
        private readonly ConcurrentDictionary<Type, EventSubscribtionsCollection> _handlers = [];



        public InMemoryEventBus(ILogger<InMemoryEventBus> logger)
        {
            _logger = logger;
        }



        public Task StartAsync(CancellationToken cancellationToken)
        {
            if (_eventQueueWorker == null)
            {
                // Disposes the source left from a previous start/stop cycle before replacing it.
                _cancellationTokenSource?.Dispose();
                _cancellationTokenSource = new CancellationTokenSource();
                _eventQueueWorker = new Thread(() => ProcessEventQueue(_cancellationTokenSource.Token))
                {
                    Name = $"{nameof(InMemoryEventBus)}.Worker",
                    Priority = ThreadPriority.BelowNormal,
                    IsBackground = true
                };
                _eventQueueWorker.Start();
            }
            return Task.CompletedTask;
        }



        public Task StopAsync(CancellationToken cancellationToken)
        {
            _cancellationTokenSource?.Cancel();
            if (_eventQueueWorker != null)
            {
                // Waits at most 5 seconds for the current handler to finish; the field is cleared
                // either way, and as a background thread it won't keep the process alive.
                _eventQueueWorker.Join(5000);
                _eventQueueWorker = null;
            }
            return Task.CompletedTask;
        }



        public void Emit<TEvent>(object? sender, TEvent e) where TEvent : IAtEvent
        {
            _logger.LogTrace($"[EventBus] Emit. Sender: {sender}; Event : {e};");
            _eventsQueue.Writer.TryWrite(new EventInfo(sender, e));
        }



        public IDisposable Subscribe<TEvent>(EventHandler<TEvent> onEvent) where TEvent : IAtEvent
        {
            ArgumentNullException.ThrowIfNull(onEvent, nameof(onEvent));
            // Each subscription gets its own Guid key, so subscribing the same delegate twice
            // yields two independent registrations, each invoked per event.
            return _handlers.GetOrAdd(typeof(TEvent), new EventSubscribtionsCollection()).RegisterSubscription(AtEventHandler.Create<TEvent>(onEvent));
        }



        private void ProcessEventQueue(CancellationToken stopToken)
        {
            while (!stopToken.IsCancellationRequested)
            {
                // Polls instead of awaiting the reader; when the queue is empty the loop sleeps 10
                // ms, so an event can wait roughly that long before dispatch.
                if (_eventsQueue.Reader.TryRead(out var info))
                {
                    _logger.LogTrace($"[EventBus] ProcessEventQueue. Sender: {info.Sender}; Event : {info.Event};");
                    // An event read after cancellation is dropped, not put back in the queue.
                    if (stopToken.IsCancellationRequested)
                        break;
                    var (sender, @event) = info;
                    var type = @event.GetType();
                    // Events with no subscribers for their exact type are discarded.
                    if (!_handlers.TryGetValue(type, out var handlers))
                        continue;
                    // Handlers run synchronously on the worker thread, so a slow handler delays
                    // every later event.
                    handlers.Handle(sender, @event, stopToken);
                    continue;
                }
                if (!stopToken.IsCancellationRequested)
                    Thread.Sleep(10);
            }
        }



        private record EventInfo(object? Sender, IAtEvent Event);



        private class EventSubscribtionsCollection
        {

            private ConcurrentDictionary<Guid, AtEventHandler> _handlers = [];



            public void Handle(object? sender, IAtEvent e, CancellationToken cancellationToken)
            {
                // Values is a snapshot, so subscribing or disposing during this loop doesn't break
                // enumeration; invocation order is not defined.
                foreach (var handler in _handlers.Values)
                {
                    if (cancellationToken.IsCancellationRequested)
                        return;
                    // Exceptions from a handler are swallowed so one failing subscriber neither
                    // skips the rest nor ends the worker thread.
                    try
                    {
                        handler.Invoke(sender, e);
                    }
                    catch
                    {
                    }
                }
            }



            public IDisposable RegisterSubscription(AtEventHandler handler)
            {
                var id = Guid.NewGuid();
                _handlers[id] = handler;
                return new Disposer(() => 
                { 
                    // Removal by id makes repeated disposal harmless: a second TryRemove finds
                    // nothing.
                    _handlers.TryRemove(id, out var _); 
                });
            }

        }


        private class AtEventHandler
        {

            private AtEventHandler(Action<object?, object?> handler)
            {
                _handler = handler;
            }


            private readonly Action<object?, object?> _handler;

            public void Invoke(object? sender, object? args)
            {
                _handler(sender, args);
            }


            public static AtEventHandler Create<TEventType>(EventHandler<TEventType> handler)
            {
                return new AtEventHandler((object? s, object? e) =>
                {
                    // Skips arguments not of the subscribed type; since dispatch uses the exact
                    // type, this normally matches.
                    if (e is not TEventType ev)
                        return;
                    handler(s, ev);
                });
            }

        }

    }

}
