using System.Globalization;
using System.Text.Json;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Model;

namespace DeviceUi.Tests;

/// <summary>
/// A device session as the program's DeviceSession runs it: Open connects the channel, lets the UI
/// library's config handler fill the stored configuration, creates the device from its library,
/// Inits it with the protocol store and the session's channel, and starts its session (a failure
/// leaves it Offline); reads, writes, journals and exported functions go to that device. Its channel
/// reports the connection state the journal reader checks.
/// </summary>
internal sealed class Session(Runtime runtime, DeviceConfiguration stored, LibraryStore<IDeviceLibrary> devices,
    LibraryStore<IProtocolLibrary> protocols, IChannelLibrary channelLibrary) : IDeviceSession
{
    /// <summary>
    /// Set before Open and applied to a fresh copy of the stored configuration on every Open.
    /// </summary>
    private Action<DeviceConfiguration>? _configHandler;
    private Channel? _channel;
    private Device? _device;

    public DeviceConfiguration Stored => stored;

    public Guid Id { get; } = Guid.NewGuid();
    public string Caption => Id.ToString();
    public long LastActivityTimestamp { get; private set; }
    public DateTime LastOperationTimestamp => new(LastActivityTimestamp, DateTimeKind.Utc);
    public int SecondsToIdle { get; set; } = 60;
    public int SecondsToDisconnect { get; set; } = -1;
    public DeviceSessionStatus Status { get; private set; }
    /// <summary>
    /// A new snapshot on each get. Online maps to Connected, and every other status maps to
    /// Disconnected.
    /// </summary>
    public IAtNetCommChannel Channel => new ChannelState(Status == DeviceSessionStatus.Online ? ConnectionStates.Connected : ConnectionStates.Disconnected);

    public void SetConfigHandler(Action<DeviceConfiguration> config) => _configHandler = config;

    public async Task Open(CancellationToken cancellation = default)
    {
        try
        {
            // Close comes first, so a repeated Open (RefreshSession) completes the earlier device
            // session and drops its channel before anything new is made.
            await Close();
            // Close has just set _channel to null, so a new channel is always created here.
            _channel ??= channelLibrary.GetChannelFactory().CreateChannel(stored.ChannelConfig);
            if (!_channel.IsOpen) _channel.Open();
            // The handler works on a copy, including both settings dictionaries, so its changes
            // last for this Open only and never reach Stored.
            var config = Copy(stored);
            _configHandler?.Invoke(config);
            // Any failure from here on is passed to the runtime and leaves the session Offline.
            _device = devices[config.DeviceLibrary].GetDeviceFactory().CreateDevice();
            // The device gets the session's already-open channel through the wrapping library, not
            // a channel of its own.
            await _device.Init(config, protocols, new CachedLibraryStoreProxy<IChannelLibrary>(new SessionChannelLibrary(channelLibrary, _channel)));
            // When StartSession returns false, Status stays Offline, as Close set it.
            if (await _device.StartSession(cancellation))
                Status = DeviceSessionStatus.Online;
        }
        catch (Exception ex)
        {
            runtime.HandleException(ex);
            Status = DeviceSessionStatus.Offline;
        }
    }

    public async Task Close()
    {
        // CompleteSession is called only when a device exists and the session was not left
        // Offline.
        if (Status != DeviceSessionStatus.Offline && _device != null)
            await _device.CompleteSession();
        Status = DeviceSessionStatus.Offline;
        _device = null;
        _channel?.Close();
        _channel = null;
    }

    public async Task OpenSoft(CancellationToken cancellation)
    {
        ThrowIfOffline();
        await _device!.StartSessionBasic(cancellation);
        UpdateLastActivity();
    }

    public async Task CloseSoft(CancellationToken cancellation)
    {
        if (Status == DeviceSessionStatus.Offline) return;
        await _device!.CompleteSessionBasic(cancellation);
    }

    /// <summary>
    /// This does the same as Close.
    /// </summary>
    public Task CloseSoftAndSetOffline(CancellationToken cancellation = default) => Close();

    /// <summary>
    /// A refresh is a full reopen: Close, a new channel, a new device.
    /// </summary>
    public Task RefreshSession(CancellationToken cancellation) => Open(cancellation);

    public async Task<string> TryDetectMap(CancellationToken cancellation = default)
    {
        // Detection gets a session of its own, opened here and always closed afterwards, even when
        // detection throws.
        await Open(cancellation);
        try { return await _device!.TryDetectMap(stored, protocols, new CachedLibraryStoreProxy<IChannelLibrary>(new SessionChannelLibrary(channelLibrary, _channel!)), cancellation); }
        finally { await Close(); }
    }

    public Task<string> ReadState(string state, CancellationToken cancellation = default)
    {
        ThrowIfOffline();
        return _device!.ReadState(state, cancellation);
    }

    public async Task<T> ReadState<T>(string state, CancellationToken cancellation = default)
        => await ReadState(state, cancellation) is { } text ? JsonSerializer.Deserialize<T>(text)! : default!;

    /// <summary>The states written to the device so far.</summary>
    public List<string> Written { get; } = [];

    public Task<bool> WriteState(string state, string value, CancellationToken cancellation = default)
    {
        ThrowIfOffline();
        // The state is recorded before the write runs, so it is listed even when the device
        // refuses the write or throws.
        Written.Add(state);
        return _device!.WriteState(state, value, cancellation);
    }

    public Task<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>[]> ReadMeasurements(
        IEnumerable<MeasurementDescriptor> measurementDescriptors, DateTime start, DateTime end, CancellationToken cancellation = default)
    {
        ThrowIfOffline();
        return _device!.ReadMeasurements(measurementDescriptors, start, end, cancellation);
    }

    public Task<TimestampSequence<Event>> ReadEvents(string eventType, DateTime start, DateTime end, CancellationToken cancellation = default)
    {
        ThrowIfOffline();
        return _device!.ReadEvents(eventType, start, end, cancellation);
    }

    public Task<TimestampSequence<Event>> ReadAllEvents(string eventType, CancellationToken cancellation = default)
    {
        ThrowIfOffline();
        return _device!.ReadEvents(eventType, cancellation);
    }

    public async Task Invoke(string method, params object[] parameters)
    {
        ThrowIfOffline();
        // Exports are delegates. An async one's Task is awaited, and a synchronous one's result is
        // dropped.
        if (_device!.Exports[method].DynamicInvoke(parameters) is Task task)
            await task;
    }

    public T Invoke<T>(string method, params object[] parameters) where T : class
    {
        ThrowIfOffline();
        // The result is cast as it is, so a null result comes back as null.
        return (T)_device!.Exports[method].DynamicInvoke(parameters)!;
    }

    public void BindChannel(IAtNetCommChannel commChannel) => throw new NotSupportedException();
    public void SetSessionStatusChangedCallback(Action<IDeviceSession> handler) { }
    public void UpdateLastActivity() => LastActivityTimestamp = DateTime.UtcNow.Ticks;
    public void SuspendDisconnectionCheck() { }
    public void RestoreDisconnectionCheck() { }
    public void InstallRuntime(AdminToolsScopedRuntime runtime) { }

    private void ThrowIfOffline()
    {
        // Offline is the status after Close and after a failed or refused Open.
        if (Status == DeviceSessionStatus.Offline)
            throw new InvalidOperationException("The session is offline");
    }

    private static DeviceConfiguration Copy(DeviceConfiguration x) => new()
    {
        DeviceLibrary = x.DeviceLibrary, ProtocolMapSymbol = x.ProtocolMapSymbol,
        ChannelSymbol = x.ChannelSymbol, ChannelConfig = new(x.ChannelConfig),
        ProtocolSymbol = x.ProtocolSymbol, ProtocolConfig = new(x.ProtocolConfig),
    };

    /// <summary>The session's channel as the journal reader sees it: only its state.</summary>
    private sealed class ChannelState(ConnectionStates state) : IAtNetCommChannel
    {
        public ConnectionStates ConnectionState => state;
        public ActionResult Connect(CancellationToken cancellation = default) => throw new NotSupportedException();
        public ActionResult Disconnect() => throw new NotSupportedException();
        public ValueTask<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellation = default) => throw new NotSupportedException();
        public ValueTask<int> WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellation = default) => throw new NotSupportedException();
    }

    /// <summary>
    /// The channel library as the session hands it to a device: its factory gives the session's
    /// channel, connected already.
    /// </summary>
    private sealed class SessionChannelLibrary(IChannelLibrary library, Channel channel) : IChannelLibrary, IChannelFactory
    {
        public string Symbol => library.Symbol;
        public string TagDesc => library.TagDesc;
        public CeVersion Version => library.Version;
        public string Name => library.Name;
        public string Description => library.Description;
        public byte[] LibraryIcon => library.LibraryIcon;
        public IReadOnlyDictionary<string, Setting> Settings => library.Settings;
        public SettingsForm Form => library.Form;
        public Runtime Runtime { get => library.Runtime; set => library.Runtime = value; }
        public void SetCulture(CultureInfo cultureInfo) => library.SetCulture(cultureInfo);
        public IChannelFactory GetChannelFactory() => this;
        /// <summary>
        /// The settings are ignored: every channel the device asks for is the session's one.
        /// </summary>
        public Channel CreateChannel(Dictionary<string, string> commChannelSettings) => channel;
        /// <summary>
        /// Identifiers still come from the real library's factory.
        /// </summary>
        public string CreateIdentifier(Dictionary<string, string> commChannelSettings) => library.GetChannelFactory().CreateIdentifier(commChannelSettings);
    }
}
