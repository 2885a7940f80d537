using System.Globalization;
using System.Text.Json;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.Core.Models;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel.Contracts;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Core.Model;

namespace Oblatia.AdminTools.Application.Shared.Entities.Device;

/// <summary>
/// A device of the net: the device of its UI library (its tree, pages and exchange), the channel
/// and protocol it talks through, and its session in the sessions manager (attached when it is
/// first opened).
/// </summary>
public sealed class AtNetDeviceImpl : AtNetDevice, IDisposable
{
    private const string SessionDataKey = "DeviceSessionData";
    private readonly IAdminToolsCoreConfig _config;
    private readonly IKeyValueStore _store;

    public AtNetDeviceImpl(Guid id, AtLibraryUI library, DeviceVersion version, IAdminToolsCoreConfig config)
    {
        Id = id;
        Library = library;
        Version = version;
        _config = config;
        LibraryDevice = library.CreateDevice(version, config.Runtime);
        LibraryDevice.Id = id.ToString();
        _store = config.KeyValueStoreManager.GetStore($"Device.{id}");
        LibraryDevice.DeviceContext = new AtDeviceContext(this, version) { SerialNumber = SerialNumber, Store = _store };
        LibraryDevice.SetStore(_store);
        // The session data the user entered (address, password, timeout), else the library's defaults.
        var sessionData = _store.Load(SessionDataKey);
        LibraryDevice.DeviceData.Session = sessionData is null ? library.GetDefaultSessionData(version) : JsonSerializer.Deserialize<DeviceSessionData>(sessionData);
    }

    public Guid Id { get; }

    public AtLibraryUI Library { get; }

    public DeviceVersion Version { get; }

    public AtUILibraryDevice LibraryDevice { get; }

    public AtNetCommChannel? Channel { get; private set; }

    public AtNetExchangeProtocol? Protocol { get; private set; }

    public Guid? NetObjectId { get; init; }

    public int Index { get; init; }

    public override DeviceData Data => LibraryDevice.DeviceData;

    public IDeviceSession? Session => _config.SessionManager.GetSession(Id);

    /// <summary>
    /// Makes the stored device again; null when its UI library or version is not loaded.
    /// </summary>
    internal static AtNetDeviceImpl? Create(AdminToolsDevice stored, IAdminToolsCoreConfig config)
    {
        if (stored.UILibrary is null || !config.LibraryStore.DevicesLibraryUI.TryGetValue(stored.UILibrary.Name, out var library))
            return null;
        var version = library.DeviceLibraryFs.DevVersions.FirstOrDefault(x => x.Symbol == stored.DeviceVersion);
        if (version is null)
            return null;
        var device = new AtNetDeviceImpl(stored.Id, library, version, config)
        {
            Caption = stored.Name,
            SerialNumber = stored.SerialNumber,
            NetObjectId = stored.NetNodeId,
            Index = stored.Index,
        };
        if (stored.ChannelLibrarySettingsId is Guid channelId && config.AtNetCommChannelStore.TryGetValue(channelId, out var channel))
            device.SetChannel(channel);
        if (stored.ProtocolLibrarySettingsId is Guid protocolId && config.AtNetExchangeProtocolLibraryStore.TryGetValue(protocolId, out var protocol))
            device.SetProtocol(protocol);
        return device;
    }

    internal void SetChannel(AtNetCommChannel? channel)
    {
        Channel = channel;
        Session?.BindChannel(channel!);
    }

    internal void SetProtocol(AtNetExchangeProtocol? protocol) => Protocol = protocol;

    internal void SaveSessionData() => _store.Save(SessionDataKey, JsonSerializer.Serialize(Data.Session));

    /// <summary>
    /// Opens the session through the device library (which opens the channel and the device); a
    /// failure throws with the library's message.
    /// </summary>
    public async Task OpenSession(UpdateProgressDelegate progress, CancellationToken cancellationToken = default)
    {
        var session = AttachSession();
        var result = await LibraryDevice.OpenSession(session, cancellationToken);
        if (result.ResultCode != ResultCode.Ok || session.Status == DeviceSessionStatus.Offline)
            throw new InvalidOperationException(string.IsNullOrEmpty(result.ErrorDescription) ? _config.LocalizedStringsProvider["ERROR_MSG_OPEN_SESSION_FAULT"] : result.ErrorDescription);
    }

    public async Task CloseSession(UpdateProgressDelegate progress, CancellationToken cancellationToken = default)
    {
        var session = Session;
        if (session is null || session.Status == DeviceSessionStatus.Offline)
            return;
        await LibraryDevice.CloseSessionSoft(session, cancellationToken);
        await session.Close();
    }

    /// <summary>
    /// Reads or writes the nodes through the device library, opening the session first when it is
    /// not open.
    /// </summary>
    public async Task<ActionResult> Exchange(DeviceActionType action, List<TreeNode> nodes, UpdateProgressDelegate progress, CancellationToken cancellationToken = default)
    {
        var session = await OpenedSession(progress, cancellationToken);
        return await LibraryDevice.Exchange(session, action, nodes, progress, new ParameterValueUpdatedArg(), cancellationToken);
    }

    public override async Task<ActionResult> ExchangeExecute(DeviceActionType action, List<Parameter> parameters, CancellationToken cancellationToken = default)
    {
        var session = await OpenedSession(_ => { }, cancellationToken);
        return await LibraryDevice.Exchange(session, action, parameters, _ => { }, cancellationToken);
    }

    public override void Inject(MeasurementDescriptor measurementDescriptor, TimestampSequence<Measurement> dataSequence) =>
        LibraryDevice.Inject(measurementDescriptor, dataSequence);

    public override void Inject(StateDescriptor state, string value) => LibraryDevice.Inject(state, value);

    public void LanguageSet(CultureInfo culture) => LibraryDevice.SetCulture(culture);

    public void Dispose() => _config.SessionManager.Detach(Id).GetAwaiter().GetResult();

    private async Task<IDeviceSession> OpenedSession(UpdateProgressDelegate progress, CancellationToken cancellationToken)
    {
        var session = Session;
        if (session is null || session.Status == DeviceSessionStatus.Offline)
        {
            await OpenSession(progress, cancellationToken);
            session = Session!;
        }
        return session;
    }

    private IDeviceSession AttachSession()
    {
        var session = Session;
        if (session is null)
        {
            _config.SessionManager.Attach(Id);
            session = Session!;
            session.InstallRuntime(_config.ScopedRuntimeFactory.CreateRuntime(session));
        }
        if (!ReferenceEquals(session.Channel, Channel))
            session.BindChannel(Channel!);
        return session;
    }
}
