using System.Globalization;
using System.Text.Json;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.Core.Events;
using Oblatia.AdminTools.Core.Models;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel.Common.UILib.ExtensionPoint;
using Oblatia.AdminTools.DataModel.Contracts;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Core.Model;
using Microsoft.Extensions.Logging;
using Resources = Oblatia.AdminTools.Application.Properties.Resources;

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
    private readonly IDisposable[] _subscriptions;
    private readonly Dictionary<DevicesLibExtensionPoint, TreeNode> _extensions = new()
    {
        [DevicesLibExtensionPoint.CommunicationModule] = new TreeNode { TreeNodesType = TreeNodesType.ExtensionNode, Icon = Resources.ExtensionNodeIcon_CommunicationModule, IsExternal = true },
        [DevicesLibExtensionPoint.Service] = new TreeNode { TreeNodesType = TreeNodesType.DevicesCategory },
    };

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
        // The plugins' tree extensions of this library version; later ones come by the bus.
        SyncExtensionNodes();
        _subscriptions = [
            config.EventHub.Subscribe<ExtensionAdded>((_, e) => OnExtensionChanged(e.DeviceLibraryExtensionDescription)),
            config.EventHub.Subscribe<ExtensionRemoved>((_, e) => OnExtensionChanged(e.DeviceLibraryExtensionDescription)),
        ];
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
    /// not open. After an Execute the commands of the nodes' pages return to their initial state.
    /// </summary>
    public async Task<ActionResult> Exchange(DeviceActionType action, List<TreeNode> nodes, UpdateProgressDelegate progress, CancellationToken cancellationToken = default)
    {
        try
        {
            var session = await OpenedSession(progress, cancellationToken);
            // The plugins' (external) pages exchange themselves and are saved; the library skips them.
            foreach (var page in nodes.SelectMany(x => x.Flatten).Where(x => x.IsExternal).Select(x => x.PageObj).OfType<Page>().Distinct())
            {
                await page.Exchange(new PageExchangeContext(action, session), cancellationToken);
                page.Save(_store);
            }
            return await LibraryDevice.Exchange(session, action, nodes, progress, new ParameterValueUpdatedArg(), cancellationToken);
        }
        finally
        {
            if (action == DeviceActionType.Execute)
                foreach (var command in nodes.Where(x => x.PageObj != null).SelectMany(x => x.PageObj!.Commands))
                    command.State = AtCommandState.Init;
        }
    }

    public override async Task<ActionResult> ExchangeExecute(DeviceActionType action, List<Parameter> parameters, CancellationToken cancellationToken = default)
    {
        var session = await OpenedSession(_ => { }, cancellationToken);
        return await LibraryDevice.Exchange(session, action, parameters, _ => { }, cancellationToken);
    }

    public override void Inject(MeasurementDescriptor measurementDescriptor, TimestampSequence<Measurement> dataSequence) =>
        LibraryDevice.Inject(measurementDescriptor, dataSequence);

    public override void Inject(StateDescriptor state, string value) => LibraryDevice.Inject(state, value);

    public void LanguageSet(CultureInfo culture)
    {
        LibraryDevice.SetCulture(culture);
        SyncExtensionNodes();
    }

    public void Dispose()
    {
        foreach (var subscription in _subscriptions)
            subscription.Dispose();
        _config.SessionManager.Detach(Id).GetAwaiter().GetResult();
    }

    /// <summary>
    /// Removes extension nodes whose extension is no longer registered, detaches empty roots from
    /// the device tree, adds new extensions, then attaches roots that gained children; one failing
    /// extension is logged and does not stop the others.
    /// </summary>
    private void SyncExtensionNodes()
    {
        foreach (var (point, root) in _extensions)
            root.Caption = _config.LocalizedStringsProvider[$"ExtensionNodeCaption_{point}"];
        var extensions = _config.DeviceLibraryExtensionRegistry.GetExtensions(Data.DeviceVersion.DeviceLibrary.Symbol, Data.DeviceVersion.Symbol)
            .OfType<DeviceLibraryTreeExtensionDescription>().ToArray();
        foreach (var root in _extensions.Values)
        {
            foreach (var node in (root.TreeNodes ?? []).Where(x => !extensions.Contains(x.SourceTag)).ToList())
                root.TreeNodes!.Remove(node);
            if ((root.TreeNodes?.Count ?? 0) == 0)
                Data.TreeNodes.Remove(root);
        }
        foreach (var extension in extensions)
        {
            try
            {
                AddExtensionNode(extension);
            }
            catch (Exception ex)
            {
                _config.LoggerFactory.CreateLogger<AtNetDeviceImpl>().LogError(ex, "Error while handling extension node; Error: {@ex}", ex);
            }
        }
        foreach (var root in _extensions.Values.Where(x => x.TreeNodes?.Count > 0 && !Data.TreeNodes.Contains(x)))
            Data.TreeNodes.Add(root);
    }

    private void AddExtensionNode(DeviceLibraryTreeExtensionDescription extension)
    {
        var root = _extensions[extension.ExtensionPoint];
        // An extension already present under its root is skipped, so repeated syncs add no duplicates.
        if (root.Flatten.Any(x => x.SourceTag == extension))
            return;
        var node = extension.RootNodeFactory(Id.ToString(), this, _config.Runtime);
        foreach (var element in node.Flatten.ToHashSet())
        {
            element.IsExternal = true;
            element.SourceTag = extension;
            element.TreeNodesType = root.TreeNodesType;
            element.PageObj?.Load(_store);
        }
        (root.TreeNodes ??= []).Add(node);
    }

    private void OnExtensionChanged(DeviceLibraryExtensionDescription extension)
    {
        // Events for other device library versions are ignored.
        if (extension is DeviceLibraryTreeExtensionDescription && extension.DeviceLibraryVersion == Data.DeviceVersion.Symbol)
            SyncExtensionNodes();
    }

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
