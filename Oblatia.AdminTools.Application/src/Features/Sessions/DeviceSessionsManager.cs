/*
 * Keeps one DeviceSession per attached device id and runs a background thread that, about every
 * 500 ms, sends a heartbeat to each session that is not Offline so idle and disconnect timeouts
 * apply. Attach and Detach change the session map under _syncRoot. Device operations pass through
 * HandleSession, which holds a per-device busy lock in _busySessions for the length of the call,
 * so overlapping manager calls for one device throw "Session is busy now"; the session's own busy
 * marker guards calls made on it directly. The generic HandleSession runs its handler on the
 * thread pool.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.AdminTools.Application.Shared.RX;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Model;
using Microsoft.Extensions.Logging;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;

namespace Oblatia.AdminTools.Application.Features.Sessions
{
    /// <summary>
    /// Класс управляющий сессиями с устройствами
    /// Отвечает за:
    ///  Открытие и закрытие сессии
    ///  Потокобезопасность методов управления сессией
    /// </summary>
    public sealed class DeviceSessionsManager : IDeviceSessionsManager
    {
        private readonly ILoggerFactory _loggerFactory;
        private readonly IDeviceConfigurationProvider _deviceConfigurationProvider;
        private readonly IAdminToolsLibraryStore _libraryStore;
        private readonly Oblatia.Hes.Exchanger.Core.Abstractions.Runtime _runtime;

        /// <summary>
        /// Runs HandleSessions for the manager's lifetime; as a background thread it does not keep
        /// the process alive.
        /// </summary>
        private readonly Thread _workerThread;

        /// <summary>
        /// Unsafe. Read only!
        /// </summary>
        private readonly ConcurrentDictionary<Guid, IDisposable> _busySessions = new ConcurrentDictionary<Guid, IDisposable>();
        /// <summary>
        /// Sessions keyed by device id; entries are added and removed under _syncRoot, while
        /// lookups read without the lock.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, DeviceSession> _sessions = new ConcurrentDictionary<Guid, DeviceSession>();

        /// <summary>
        /// Serialises Attach, Detach and the adding and removing of busy locks.
        /// </summary>
        private readonly object _syncRoot = new object();

        public DeviceSessionsManager(ILoggerFactory loggerFactory, IDeviceConfigurationProvider deviceConfigurationProvider, IAdminToolsLibraryStore libraryStore, Oblatia.Hes.Exchanger.Core.Abstractions.Runtime runtime)
        {
            _loggerFactory = loggerFactory;
            _deviceConfigurationProvider = deviceConfigurationProvider ?? throw new ArgumentNullException(nameof(deviceConfigurationProvider));
            _libraryStore = libraryStore ?? throw new ArgumentNullException(nameof(libraryStore));
            _runtime = runtime ?? throw new ArgumentNullException(nameof(runtime));


            // BelowNormal priority keeps the heartbeat loop from competing with normal-priority
            // work.
            _workerThread = new Thread(HandleSessions)
            {
                IsBackground = true,
                Name = "CommManagerDefaultWorkerThread",
                Priority = ThreadPriority.BelowNormal
            };
            _workerThread.Start();
        }

        /// <summary>
        /// Loops forever: each pass takes one UTC time for all sessions and calls OnHeartbeat on
        /// those not Offline; one session's exception goes to the runtime and does not stop the
        /// rest.
        /// </summary>
        private void HandleSessions()
        {
            while (true)
            {
                try
                {
                    var now = DateTime.UtcNow;

                    // Values gives a snapshot, so Attach and Detach may change the map during the
                    // pass.
                    foreach (var item in _sessions.Values)
                    {
                        if (item.Status != DeviceSessionStatus.Offline)
                        {
                            try
                            {
                                item.OnHeartbeat(now);
                            }
                            catch (Exception ex)
                            {
                                _runtime.HandleException(ex);
                            }
                        }
                    }
                    // Sleep sits after the try, so every pass is followed by the 500 ms pause.
                }
                catch (Exception ex)
                {
                    _runtime.HandleException(ex);
                }
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// Returns null for an unattached id, as GetSession does.
        /// </summary>
        public IDeviceSession this[Guid deviceId]
        {
            get
            {
                return GetSession(deviceId);
            }
        }

        /// <summary>
        /// Exposes the sessions without the manager's busy lock, so operations on them are guarded
        /// only by each session's own marker.
        /// </summary>
        public IEnumerable<IDeviceSession> Sessions => _sessions.Values;

        /// <summary>
        /// Возвращает статус управляемой сессии.
        /// </summary>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        /// <exception cref="InvalidOperationException">если устройство не привязано к менеджеру</exception>
        public DeviceSessionStatus GetSessionStatus(Guid deviceId)
        {
            LogDebug("Get session called");
            if (_sessions.TryGetValue(deviceId, out var session))
            {
                return session.Status;
            }
            throw new InvalidOperationException("Session is not bound to manager");
        }

        /// <summary>
        /// Добавляет устройство в контроллируемым менеджером
        /// </summary>
        /// <param name="deviceId"></param>
        /// <exception cref="InvalidOperationException">если устройство уже привязано к менеджеру</exception>
        /// <exception cref="DeviceConfigurationNotFoundException">если конфигурация устройства не найдена</exception>
        public void Attach(Guid deviceId)
        {
            // The check and insert run under _syncRoot so two Attach calls for one id cannot both
            // add a session.
            lock (_syncRoot)
            {
                if (_sessions.TryGetValue(deviceId, out var session))
                {
                    throw new InvalidOperationException("Session already attached to manager");
                }
                // Construction reads the device configuration and creates the device, so an
                // unknown configuration throws here and nothing is added.
                session = new DeviceSession(_loggerFactory.CreateLogger<DeviceSession>(), deviceId, _libraryStore, _deviceConfigurationProvider, _runtime);

                _sessions[deviceId] = session;
            }
        }

        /// <summary>
        /// Returns null when the id is not attached.
        /// </summary>
        public IDeviceSession GetSession(Guid deviceId)
        {
            _sessions.TryGetValue(deviceId, out var session);
            return session;
        }

        /// <summary>
        /// Отвязывает управляемую сессию от менеджера и вызывает метод Close если она не отключена
        /// </summary>
        /// <param name="deviceId"></param>
        public async Task Detach(Guid deviceId)
        {
            DeviceSession session;
            // Removal runs under the lock; Close is awaited after the lock is released, since
            // await is not allowed inside a lock block.
            lock (_syncRoot)
            {
                if (!_sessions.TryRemove(deviceId, out session))
                {
                    return;
                }
            }

            if (session == null)
            {
                return;
            }

            // A session that is already Offline is dropped without Close.
            if (session.Status != DeviceSessionStatus.Offline)
            {
                await session.Close();
            }
        }

        /// <summary>
        /// Returns false for an unattached id. Open is called with no config handler, so the one
        /// from SetConfigHandler is not used, and true means Open ran, not that the session came
        /// Online, because Open turns most failures into an Offline status.
        /// </summary>
        public async Task<bool> OpenSession(Guid deviceId, CancellationToken cancellation = default)
        {
            if (!_sessions.TryGetValue(deviceId, out var _))
            {
                return false;
            }
            var result = await HandleSession(deviceId, async session =>
            {
                await session.Open(null, default);
                return true;
            }).ConfigureAwait(false);

            return result;
        }

        /// <summary>
        /// Returns false for an unattached id and true once Close has run; Close itself returns
        /// early for an Offline session.
        /// </summary>
        public async Task<bool> CloseSession(Guid deviceId)
        {
            if (!_sessions.TryGetValue(deviceId, out var _))
            {
                return false;
            }
            var result = await HandleSession(deviceId, async session =>
            {
                await session.Close();
                return true;
            }).ConfigureAwait(false);

            return result;
        }

        /// <summary>
        /// The lambda returns the Task from the non-generic Invoke, so the non-generic
        /// HandleSession runs it on the caller's context instead of inside Task.Run.
        /// </summary>
        public async Task InvokeMethod(Guid deviceId, string method, params object[] parameters)
        {
            LogDebug($"InvokeMethod :{method}: {deviceId}");
            await HandleSession(deviceId, sess =>
            {
                return sess.Invoke(method, parameters);
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// The work runs inside Task.Run, so a busy, unattached or Offline session faults the
        /// returned task rather than throwing from this call.
        /// </summary>
        public Task<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>[]> ReadMeasurements(Guid deviceId, IEnumerable<MeasurementDescriptor> measurementDescriptors, DateTime start, DateTime end, CancellationToken cancellation = default)
        {
            LogDebug($"Read measurements: {deviceId}");
            return HandleSession(deviceId, session =>
            {
                return session.ReadMeasurements(measurementDescriptors, start, end, cancellation);
            });
        }

        public Task<TimestampSequence<Event>> ReadEvents(Guid deviceId, string eventType, DateTime start, DateTime end, CancellationToken cancellation = default)
        {
            LogDebug($"Read events: {deviceId}");
            return HandleSession(deviceId, session =>
            {
                return session.ReadEvents(eventType, start, end, cancellation);
            });
        }

        public Task<string> ReadState(Guid deviceId, string state, CancellationToken cancellation = default)
        {
            LogDebug($"Read state: {deviceId}");
            return HandleSession(deviceId, session =>
            {
                return session.ReadState(state, cancellation);
            });
        }

        public Task<T> ReadState<T>(Guid deviceId, string state, CancellationToken cancellation = default)
        {
            LogDebug($"Read state: {deviceId}");
            return HandleSession(deviceId, session =>
            {
                return session.ReadState<T>(state, cancellation);
            });
        }

        public Task WriteState(Guid deviceId, string state, string value, CancellationToken cancellation = default)
        {
            LogDebug($"Write state: {deviceId}");
            return HandleSession(deviceId, session =>
            {
                return session.WriteState(state, value, cancellation);
            });
        }

        /// <summary>
        /// Routes manager debug messages to the runtime's trace log with the caller's member, file
        /// and line.
        /// </summary>
        private void LogDebug(string message, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            _runtime.LogTrace(message, memberName, sourceFilePath, sourceLineNumber);
        }

        /// <summary>
        /// Checks without the lock; CreateBusyLock repeats the check under _syncRoot before adding.
        /// </summary>
        private void ThrowIfSessionBusy(Guid deviceId)
        {
            if (_busySessions.ContainsKey(deviceId))
            {
                throw new InvalidOperationException("Session is busy now");
            }
        }

        /// <summary>
        /// Takes the per-device busy lock, runs the handler and always releases the lock; an
        /// unattached id throws KeyNotFoundException from the indexer before any lock is taken.
        /// </summary>
        private async Task HandleSession(Guid deviceId, Func<DeviceSession, Task> handler)
        {
            ThrowIfSessionBusy(deviceId);
            var session = _sessions[deviceId];
            var busyLock = CreateBusyLock(deviceId);
            try
            {
                await handler(session);
            }
            finally
            {
                busyLock?.Dispose();
            }
        }

        /// <summary>
        /// Same as the non-generic overload but inside Task.Run, so the checks and handler start on
        /// a thread-pool thread and their errors surface through the returned task.
        /// </summary>
        private async Task<T> HandleSession<T>(Guid deviceId, Func<DeviceSession, Task<T>> handler)
        {
            return await Task.Run(async () =>
            {
                ThrowIfSessionBusy(deviceId);
                var session = _sessions[deviceId];
                var busyLock = CreateBusyLock(deviceId);
                try
                {
                    return await handler(session);
                }
                finally
                {
                    busyLock?.Dispose();
                }
            });
        }

        /// <summary>
        /// Только той сессии, для которой вернулся данный объект Disposable, разрешен вызов операций над устройством. 
        /// Остальные сессии будут получать исключения по поводу "Session is busy now".
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private IDisposable CreateBusyLock(Guid id)
        {
            // Quick check before locking; the check inside the lock is the one that stops two
            // callers from both adding a lock for the id.
            ThrowIfSessionBusy(id);
            lock (_syncRoot)
            {
                if (_busySessions.ContainsKey(id))
                {
                    throw new InvalidOperationException("Session is busy now");
                }
                // Disposing the returned Unsubscriber removes the entry under the same lock,
                // freeing the id for the next operation.
                var result = new Unsubscriber(() =>
                    {
                        lock (_syncRoot)
                        {
                            _busySessions.TryRemove(id, out _);
                        }
                    }, null);
                _busySessions[id] = result;
                return result;
            }
        }
    }
}
