/*
 * Wraps one configured device in a session that is bound to a channel, opened, used for reads,
 * writes and exported calls, and closed, with status changes reported through a callback. Each
 * public operation holds a single busy marker from GetBusyMarker, so an overlapping call throws
 * "Session is busy now"; private Run methods let an operation that already holds the marker reuse
 * their work. Opening loads the configuration, creates the device from its library and initialises
 * it with protocols and a channel library built around the bound channel. Marker activity
 * refreshes the timestamp that OnHeartbeat uses to mark the session Idle or close it.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.AdminTools.Application.Shared.Entities;
using Oblatia.AdminTools.Application.Shared.Proxies;
using Oblatia.AdminTools.Application.Shared.Proxies.Channels;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.Core.Exceptions;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Model;
using Microsoft.Extensions.Logging;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace Oblatia.AdminTools.Application.Features.Sessions
{
    public class DeviceSession : IDeviceSession
    {
        /// <summary>
        /// Earliest time accepted as a read start: ReadMeasurements and ReadEvents raise earlier
        /// starts to it, and Close resets the activity timestamp to its ticks.
        /// </summary>
        private static readonly DateTime _lowBound = new DateTime(2001, 01, 01, 0, 0, 0, DateTimeKind.Utc);
        private readonly IDeviceConfigurationProvider _deviceConfigurationProvider;
        private readonly IAdminToolsLibraryStore _libraryStore;
        /// <summary>
        /// Used for exception handling and error logging; InstallRuntime can replace it after
        /// construction.
        /// </summary>
        private Oblatia.Hes.Exchanger.Core.Abstractions.Runtime _runtime;
        /// <summary>
        /// Bound channel; null until BindChannel, and required by Open, TryDetectMap and
        /// CreateChannelLibraryStoreProxy.
        /// </summary>
        private ApplicationLevelAtNetCommChanel _channel;
        /// <summary>
        /// Created from the device library named in the configuration; Close sets it to null, and
        /// the next Open or TryDetectMap creates it again.
        /// </summary>
        private Device _device;
        /// <summary>
        /// UTC ticks of the last activity, written with Interlocked by UpdateLastActivity and
        /// compared with the timeouts in OnHeartbeat.
        /// </summary>
        private long _lastActivityTimestamp;
        private Action<IDeviceSession> _sessionClosedCallback;
        /// <summary>
        /// Non-null while an operation runs; set only through Interlocked.CompareExchange in
        /// GetBusyMarker and cleared when that marker is disposed.
        /// </summary>
        private IDisposable _busyMarker;
        private ILogger<DeviceSession> _logger;
        /// <summary>
        /// Passed to Open when the session is opened through the IDeviceSession interface.
        /// </summary>
        private Action<DeviceConfiguration> _configHandler;
        private Action<IDeviceSession> _statusChangedCallback;
        private DeviceSessionStatus _status;
        /// <summary>
        /// Value of SecondsToDisconnect saved by SuspendDisconnectionCheck for
        /// RestoreDisconnectionCheck.
        /// </summary>
        private int _suspendedSecondsToDisconnect;


        public DeviceSession(ILogger<DeviceSession> logger, Guid id, IAdminToolsLibraryStore libraryStore, IDeviceConfigurationProvider deviceConfigurationProvider, Oblatia.Hes.Exchanger.Core.Abstractions.Runtime runtime)
        {
            _logger = logger;
            Id = id;
            _libraryStore = libraryStore;
            _deviceConfigurationProvider = deviceConfigurationProvider;
            _runtime = runtime;
            // The configuration is read by blocking on the async call; a missing one throws
            // DeviceConfigurationNotFoundException, so no session can be built for an unconfigured
            // id.
            var config = _deviceConfigurationProvider.GetDeviceConfigurationById(Id).GetAwaiter().GetResult()
                ?? throw new DeviceConfigurationNotFoundException(Id);
            // The device library is chosen by config.DeviceLibrary, and the device is created at
            // once from that library's factory.
            var deviceLib = _libraryStore.Devices[config.DeviceLibrary];

            if (_device == null)
            {
                _device = deviceLib.GetDeviceFactory().CreateDevice();
            }
        }

        /// <summary>
        /// Session identifier
        /// </summary>
        public Guid Id { get; }

        public IAtNetCommChannel Channel => _channel;

        public DeviceSessionStatus Status
        {
            get => _status;
            private set
            {
                // Assigning the current value is ignored, so the status callback fires only on a
                // real change.
                if (_status == value) return;
                _status = value;
                _statusChangedCallback?.Invoke(this);
            }
        }

        public string Caption => Id.ToString();

        /// <summary>
        /// Interlocked.Read gives an atomic 64-bit read of ticks written from other threads; after
        /// Close this reads as 2001-01-01 UTC.
        /// </summary>
        public DateTime LastOperationTimestamp => new DateTime(Interlocked.Read(ref _lastActivityTimestamp), DateTimeKind.Utc);

        public long LastActivityTimestamp => _lastActivityTimestamp;

        /// <summary>
        /// Seconds without activity before OnHeartbeat marks the session Idle; a negative value
        /// turns the idle check off.
        /// </summary>
        public int SecondsToIdle { get; set; } = 60;

        /// <summary>
        /// Seconds without activity before OnHeartbeat closes the session; the default -1 turns the
        /// disconnect check off.
        /// </summary>
        public int SecondsToDisconnect { get; set; } = -1;

        /// <summary>
        /// Accepts null or an ApplicationLevelAtNetCommChanel; any other channel type throws before
        /// the session is touched.
        /// </summary>
        public async void BindChannel(IAtNetCommChannel commChannel)
        {
            if (commChannel != null && commChannel is not ApplicationLevelAtNetCommChanel)
            {
                throw new Exception("Unsupported type");
            }

            // A session that is not offline is closed before it switches to a different channel.
            // A close that fails (the session is busy) keeps the channel the device still uses.
            if (!ReferenceEquals(_channel, commChannel) && Status != DeviceSessionStatus.Offline)
            {
                try
                {
                    await Close();
                }
                catch (Exception)
                {
                    return;
                }
            }

            // A null argument unbinds the channel.
            _channel = commChannel as ApplicationLevelAtNetCommChanel;
        }

        /// <summary>
        /// Holds the busy marker for the whole detection, so no other operation can use the device
        /// meanwhile.
        /// </summary>
        public async Task<string> TryDetectMap(CancellationToken cancellation = default)
        {
            using (GetBusyMarker())
            {
                return await RunTryDetectMap(cancellation);
            }
        }

        private async Task<string> RunTryDetectMap(CancellationToken cancellation)
        {
            // After Close the device is null, so it is rebuilt from the configuration; with no
            // configuration the method returns null instead of throwing.
            if (_device == null)
            {
                var config = _deviceConfigurationProvider.GetDeviceConfigurationById(Id).GetAwaiter().GetResult();

                if (config == null)
                    return null;

                var deviceLib = _libraryStore.Devices[config.DeviceLibrary];

                if (_device == null)
                {
                    _device = deviceLib.GetDeviceFactory().CreateDevice();
                }
                if (_device == null)
                {
                    throw new Exception("Device is not initialized");
                }

            }

            if (_channel == null)
            {
                throw new Exception("Channel is not initialized");
            }

            // The configuration is read again for Init and detection; if it is gone by now, this
            // throws.
            var deviceConfig = await _deviceConfigurationProvider.GetDeviceConfigurationById(Id);
            if (deviceConfig == null)
            {
                throw new Exception("Config not found");
            }

            // Needs a bound channel, which the check above has already enforced with its own
            // message.
            var channelProxyLibrary = CreateChannelLibraryStoreProxy(deviceConfig);

            await _device.Init(deviceConfig, _libraryStore.Protocols, channelProxyLibrary);
            string result = null;

            try
            {
                // The status is set Online before detection; an exception from TryDetectMap is
                // swallowed and the method returns null, and the device session is completed in
                // both cases.
                Status = DeviceSessionStatus.Online;
                result = await _device.TryDetectMap(deviceConfig, _libraryStore.Protocols, channelProxyLibrary, cancellation);

                return result;
            }
            catch (Exception)
            {
            }
            finally
            {
                await _device.CompleteSession();
            }

            return result;
        }

        /// <summary>
        /// configHandler receives the loaded configuration before the device library is looked up
        /// and the device is initialised.
        /// </summary>
        public async Task Open(Action<DeviceConfiguration> configHandler = null, CancellationToken cancellation = default)
        {
            using (GetBusyMarker())
            {
                try
                {

                    // An already open session is first soft-closed through RunCloseSoft, not
                    // CloseSoft, because this call already holds the busy marker and CloseSoft
                    // would throw.
                    if (Status != DeviceSessionStatus.Offline)
                    {
                        await RunCloseSoft(CancellationToken.None);
                        Status = DeviceSessionStatus.Offline;
                    }

                    // The channel must be bound and hold an underlying Channel; Connect is called
                    // only when it is not already connected.
                    if (_channel?.Channel == null)
                    {
                        throw new InvalidOperationException("Operation require channel");
                    }

                    if (_channel.ConnectionState != ConnectionStates.Connected)
                    {
                        _channel.Connect();
                    }

                    var config = await _deviceConfigurationProvider.GetDeviceConfigurationById(Id);

                    if (config == null)
                    {
                        throw new DeviceConfigurationNotFoundException(Id);
                    }

                    configHandler?.Invoke(config);

                    var deviceLib = _libraryStore.Devices[config.DeviceLibrary];

                    if (_device == null)
                    {
                        _device = deviceLib.GetDeviceFactory().CreateDevice();
                    }

                    var channelProxyLibrary = CreateChannelLibraryStoreProxy(config);

                    await _device.Init(config, _libraryStore.Protocols, channelProxyLibrary).ConfigureAwait(false);

                    // полная инициализация
                    var res = await _device.StartSession(cancellation).ConfigureAwait(false);
                    // A false result from StartSession leaves the status as it was after the step
                    // above, without throwing.
                    if (res)
                    {
                        Status = DeviceSessionStatus.Online;
                    }
                }
                catch (Exception ex)
                {
                    // Open failures force Offline and soft-close the device session if the
                    // channel is still connected; only a cancellation is then rethrown. The
                    // device is closed directly, as RunCloseSoft skips an offline session.
                    _ = ex;
                    Status = DeviceSessionStatus.Offline;
                    if (_channel?.ConnectionState == ConnectionStates.Connected && _device != null)
                    {
                        await _device.CompleteSessionBasic(CancellationToken.None);
                    }
                    cancellation.ThrowIfCancellationRequested();
                }
            }
        }

        /// <summary>
        /// Builds the channel library given to the device: the library named by
        /// config.ChannelSymbol, combined with a CachedChannelFactoryProxy around the bound
        /// channel, inside a CachedLibraryStoreProxy; throws ArgumentNullException when no channel
        /// is bound.
        /// </summary>
        private CachedLibraryStoreProxy<IChannelLibrary> CreateChannelLibraryStoreProxy(DeviceConfiguration config)
        {
            ArgumentNullException.ThrowIfNull(_channel);
            return new CachedLibraryStoreProxy<IChannelLibrary>(
                new ChannelLibraryProxy(
                    new CachedChannelFactoryProxy(_channel),
                    _libraryStore.Channels[config.ChannelSymbol]));
        }

        /// <summary>
        /// Starts only the device's basic session on an already open session and stamps activity;
        /// it throws if the session is Offline or has no device.
        /// </summary>
        public async Task OpenSoft(CancellationToken cancellation)
        {
            using (GetBusyMarker())
            {
                ThrowIfOffline();

                if (_device != null)
                {
                    await _device.StartSessionBasic(cancellation);
                    UpdateLastActivity();
                }
            }
        }

        /// <summary>
        /// Does nothing on an Offline session; otherwise the finally block marks the session
        /// Offline, runs the closed callback, drops the device and resets activity even when
        /// completing the device fails, so the next Open creates a fresh device.
        /// </summary>
        public async Task Close()
        {
            using (GetBusyMarker())
            {
                if (Status == DeviceSessionStatus.Offline)
                {
                    return;
                }

                var device = _device;
                try
                {
                    if (device != null)
                    {
                        await device.CompleteSession();
                    }
                }
                catch (Exception ex)
                {
                    // A failing CompleteSession goes to the runtime and is not rethrown, so Close
                    // still finishes the teardown for callers such as OnHeartbeat.
                    _runtime.HandleException(ex);
                }
                finally
                {
                    Status = DeviceSessionStatus.Offline;
                    OnSessionClosed();
                    _device = null; // Session forse destroyed
                    _lastActivityTimestamp = _lowBound.Ticks;

                    _channel?.UpdateState();
                }
            }
        }

        /// <summary>
        /// Ends only the device's basic session; the session keeps its status and device, and an
        /// Offline session is left untouched.
        /// </summary>
        public async Task CloseSoft(CancellationToken cancellation)
        {
            using (GetBusyMarker())
            {
                await RunCloseSoft(cancellation);
            }
        }

        /// <summary>
        /// Shared body of CloseSoft, CloseSoftAndSetOffline and Open; every caller already holds
        /// the busy marker.
        /// </summary>
        private async Task RunCloseSoft(CancellationToken cancellation)
        {
            if (Status == DeviceSessionStatus.Offline)
            {
                return;
            }

            // After the Offline check above, this throws only when the device is null.
            ThrowIfOffline();

            if (_device != null)
            {
                await _device.CompleteSessionBasic(cancellation);
            }
        }

        /// <summary>
        /// Takes no busy marker itself, since Open and Close take their own and would throw if it
        /// held one. An Offline session is reopened with errors ignored; an open one is restarted,
        /// and if RestartSession returns false or throws, the session is closed and reopened with
        /// Open's exceptions not caught here.
        /// </summary>
        public async Task RefreshSession(CancellationToken cancellation)
        {
            if (Status == DeviceSessionStatus.Offline)
            {
                try
                {
                    await Open(null, cancellation);
                }
                catch (Exception)
                {
                }
            }
            else
            {
                // An open status with no device is treated as a broken state.
                if (_device == null) throw new Exception("Invalid object state");
                bool success = false;
                try
                {
                    success = await _device.RestartSession(cancellation);
                }
                catch (Exception)
                {
                }

                if (!success)
                {
                    await Close();
                    await Open(null, cancellation);
                }
            }
        }

        public async Task<string> ReadState(string state, CancellationToken cancellation = default)
        {
            ThrowIfOffline();
            using (GetBusyMarker())
            {
                return await _device.ReadState(state, cancellation).ConfigureAwait(false);
            }
        }

        public async Task<T> ReadState<T>(string state, CancellationToken cancellation = default)
        {
            ThrowIfOffline();
            using (GetBusyMarker())
            {
                var stateString = await _device.ReadState(state, cancellation).ConfigureAwait(false);

                // A null state string yields default(T) without deserialising, for example null
                // for reference types.
                if (stateString == null)
                {
                    return default;
                }
                try
                {
                    // The string is parsed as JSON into T; a parse failure is logged through the
                    // runtime and rethrown.
                    return JsonSerializer.Deserialize<T>(stateString);
                }
                catch (Exception ex)
                {
                    _runtime.LogError(ex.ToString());
                    throw;
                }
            }
        }

        public async Task<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>[]> ReadMeasurements(
            IEnumerable<MeasurementDescriptor> measurementDescriptors, DateTime start, DateTime end, CancellationToken cancellation = default)
        {
            ThrowIfOffline();

            // Starts before 2001-01-01 UTC are raised to it before the order check; for example
            // start 1990-01-01 with end 2000-01-01 becomes start 2001-01-01, so end < start and
            // the call throws.
            start = start < _lowBound ? _lowBound : start;
            if (end < start)
            {
                throw new InvalidOperationException("Invalid date-time bounds");
            }

            using (GetBusyMarker())
            {
                return await _device.ReadMeasurements(measurementDescriptors, start, end, cancellation).ConfigureAwait(false);
            }
        }

        public async Task<TimestampSequence<Event>> ReadEvents(string eventType, DateTime start, DateTime end, CancellationToken cancellation = default)
        {
            ThrowIfOffline();

            // Same start clamping and order check as ReadMeasurements.
            start = start < _lowBound ? _lowBound : start;
            if (end < start)
            {
                throw new InvalidOperationException("Invalid date-time bounds");
            }

            using (GetBusyMarker())
            {
                return await _device.ReadEvents(eventType, start, end, cancellation).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Calls a delegate the device exports under the given name through DynamicInvoke; when it
        /// returns a Task, the marker is held until that task finishes.
        /// </summary>
        public async Task Invoke(string method, params object[] parameters)
        {
            ThrowIfOffline();
            // The name is checked before the marker is taken, so an unknown method throws without
            // marking the session busy.
            if (!_device.Exports.TryGetValue(method, out var func))
            {
                throw new InvalidOperationException("Device not provide method: " + method);
            }
            using (GetBusyMarker())
            {
                if (func.DynamicInvoke(parameters) is Task task)
                {
                    await task.ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Synchronous variant: the delegate's result is cast with as, so a result of another type
        /// yields null, and a returned Task is not awaited.
        /// </summary>
        public T Invoke<T>(string method, params object[] parameters) where T : class
        {
            ThrowIfOffline();
            if (!_device.Exports.TryGetValue(method, out var func))
            {
                throw new InvalidOperationException("Device not provide method: " + method);
            }
            using (GetBusyMarker())
            {
                return func.DynamicInvoke(parameters) as T;
            }
        }

        /// <summary>
        /// Returns the device's result of writing value to the named state.
        /// </summary>
        public async Task<bool> WriteState(string state, string value, CancellationToken cancellation = default)
        {
            ThrowIfOffline();
            var device = _device;
            if (device == null)
            {
                return false;
            }
            using (GetBusyMarker())
            {
                return await device.WriteState(state, value, cancellation);
            }
        }

        /// <summary>
        /// Called by DeviceSessionsManager's worker about every 500 ms; a busy or Offline session
        /// is skipped, so timeouts never interrupt a running operation.
        /// </summary>
        internal void OnHeartbeat(DateTime now)
        {
            if (_busyMarker != null)
            {
                // Session is busy
                return;
            }
            if (Status == DeviceSessionStatus.Offline)
            {
                //Nothing to do
                return;
            }

            // Elapsed ticks since the last activity; with SecondsToIdle 60 the idle threshold is
            // 60 × 10,000,000 = 600,000,000 ticks.
            var elapsed = now.Ticks - _lastActivityTimestamp;
            if (SecondsToIdle >= 0)
            {
                var thresholdIdle = TimeSpan.FromSeconds(SecondsToIdle).Ticks;
                if (elapsed >= thresholdIdle)
                {
                    Status = DeviceSessionStatus.Idle;
                }
            }
            // Past the disconnect threshold the session is closed synchronously; an exception from
            // Close is ignored, and the next heartbeat checks again while the session is not
            // Offline.
            if (SecondsToDisconnect >= 0)
            {
                var thresholdOffline = TimeSpan.FromSeconds(SecondsToDisconnect).Ticks;
                if (elapsed >= thresholdOffline)
                {
                    try
                    {
                        Close().Wait();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            else
            {
                // With the disconnect check off, the status is set Online after the idle check, so
                // such a session ends each heartbeat Online even past SecondsToIdle.
                Status = DeviceSessionStatus.Online;
            }
        }

        /// <summary>
        /// Ставит отметку о последней активности сессии на текущее время
        /// </summary>
        private void UpdateLastActivity()
        {
            long now = DateTime.UtcNow.Ticks;
            // Interlocked.Exchange pairs with Interlocked.Read in LastOperationTimestamp for an
            // atomic 64-bit write.
            Interlocked.Exchange(ref _lastActivityTimestamp, now);
        }

        /// <summary>
        /// An open session needs both a device and a non-Offline status.
        /// </summary>
        private void ThrowIfOffline()
        {
            if (_device == null || Status == DeviceSessionStatus.Offline)
            {
                throw new InvalidOperationException("Session is offline");
            }
        }

        /// <summary>
        /// Stores a single callback; a later call replaces the earlier one.
        /// </summary>
        public void SetOnSessionClosedCallback(Action<IDeviceSession> callback)
        {
            _sessionClosedCallback = callback;
        }

        private void OnSessionClosed()
        {
            _sessionClosedCallback?.Invoke(this);
        }

        /// <summary>
        /// Creates the marker first and publishes it only if _busyMarker is null, so exactly one
        /// caller wins; the loser throws "Session is busy now" and its unpublished marker is
        /// dropped. Disposing the winner clears the field, stamps activity and refreshes the
        /// channel state. createMethod receives the calling member's name through CallerMemberName.
        /// </summary>
        private IDisposable GetBusyMarker([CallerMemberName] string createMethod = "")
        {
            IDisposable marker = new Shared.RX.Unsubscriber(() =>
            {
                _busyMarker = null;
                UpdateLastActivity();
                _channel?.UpdateState();
            }, createMethod);

            if (Interlocked.CompareExchange(ref _busyMarker, marker, null) != null)
            {
                throw new Exception("Session is busy now");
            }

            // Taking the marker also counts as activity.
            UpdateLastActivity();

            return marker;
        }

        /// <summary>
        /// Opening through the interface uses the handler stored by SetConfigHandler.
        /// </summary>
        Task IDeviceSession.Open(CancellationToken cancellation) => Open(_configHandler, cancellation);

        public void SetConfigHandler(Action<DeviceConfiguration> config) => _configHandler = config;

        public void SetSessionStatusChangedCallback(Action<IDeviceSession> handler) => _statusChangedCallback = handler;

        /// <summary>
        /// Replaces the runtime used for exception handling and error logging.
        /// </summary>
        public void InstallRuntime(AdminToolsScopedRuntime runtime) => _runtime = runtime;

        /// <summary>
        /// Ends the device's basic session and marks the session offline, keeping the device.
        /// </summary>
        public async Task CloseSoftAndSetOffline(CancellationToken cancellation = default)
        {
            // Unlike CloseSoft, the status becomes Offline, so ThrowIfOffline rejects later
            // operations while the device is kept and reused by the next Open.
            using (GetBusyMarker())
            {
                await RunCloseSoft(cancellation);
                Status = DeviceSessionStatus.Offline;
            }
        }

        /// <summary>
        /// Keeps the session open during a long command: the disconnect timeout is off until
        /// RestoreDisconnectionCheck.
        /// </summary>
        public void SuspendDisconnectionCheck()
        {
            // Must pair with RestoreDisconnectionCheck: each call overwrites the saved value with
            // the current SecondsToDisconnect.
            UpdateLastActivity();
            _suspendedSecondsToDisconnect = SecondsToDisconnect;
            SecondsToDisconnect = -1;
        }

        public void RestoreDisconnectionCheck()
        {
            // Activity is stamped after restoring, so the disconnect timeout counts from the end
            // of the long command rather than its start.
            SecondsToDisconnect = _suspendedSecondsToDisconnect;
            UpdateLastActivity();
        }

        /// <summary>
        /// Reads all events of the type with no date range, unlike ReadEvents.
        /// </summary>
        public async Task<TimestampSequence<Event>> ReadAllEvents(string eventType, CancellationToken cancellation = default)
        {
            ThrowIfOffline();
            using (GetBusyMarker())
            {
                return await _device.ReadEvents(eventType, cancellation).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Lets callers outside the class mark activity, so OnHeartbeat's timeouts count from that
        /// moment.
        /// </summary>
        void IDeviceSession.UpdateLastActivity()
        {
            UpdateLastActivity();
        }
    }
}
