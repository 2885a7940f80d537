/*
 * Wraps a device library object so the application can open sessions on it, run page exchanges,
 * store its channel and protocol choices and show extension subtrees in its device tree. The
 * constructor syncs extension nodes, subscribes to extension added and removed events, and
 * attaches the device id to the session manager. ExchangeExecute runs one exchange at a time per
 * instance. It opens or reopens the session, exchanges external extension pages itself and hands
 * modified or checked library pages to the device. Parameter states are copied between the passed
 * nodes and the device tree by TagSymbol before and after each exchange, and Dispose releases the
 * lock and event subscriptions.
 */
#nullable enable
#pragma warning disable
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Contracts;
using Oblatia.AdminTools.DataModel.Exceptions;
using Oblatia.AdminTools.DataModel.UILib;
using Oblatia.AdminTools.Application.Features.Devices;
using Oblatia.AdminTools.Application.Shared;
using Oblatia.AdminTools.Application.Shared.Entities.Container;
using Oblatia.AdminTools.Core;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.Core.Events;
using Oblatia.AdminTools.Core.Logging;
using Oblatia.AdminTools.Core.Shared;
using Microsoft.Extensions.Logging;

namespace Oblatia.AdminTools.Application.Shared.Entities;

public class ApplicationLevelAtLibraryDevice : IApplicationLevelEntity<ApplicationLevelAtLibraryDevice, AtLibraryDevice>, AtLibraryDevice, AtLibrary, IDisposable
{

    private readonly AtNetDeviceService _atNetDeviceService;
    private readonly AtDevice _device;
    private readonly ILocalizedStringsProvider _localizedStringProvider;
    private readonly ILogger<AtNetDevice> _logger;
    private readonly IDeviceSessionsManager _deviceSessionsManager;
    /// <summary>
    /// One slot, so a second ExchangeExecute call on the same instance waits until the first
    /// releases it; OpenSession and CloseSession do not take this lock.
    /// </summary>
    private readonly SemaphoreSlim _accessSemaphore = new(1, 1);
    /// <summary>
    /// Read by OnOperationComplete to refresh the channel's state after session and exchange
    /// operations.
    /// </summary>
    private AtNetCommChannel _channel;
    private AtNetExchangeProtocol _protocol;
    public MetaStore Meta { get; } = new MetaStore();
    /// <summary>
    /// Two fixed roots keyed by extension point. SyncExtensionNodes adds them to Data.TreeNodes
    /// only while they have children. The CommunicationModule root is marked IsExternal, so
    /// ExchangeExecute sorts it with the pages it exchanges itself; the Devices root is not marked.
    /// </summary>
    private readonly Dictionary<DevicesLibExtensionPoint, TreeNode>
        _extensions = new Dictionary<DevicesLibExtensionPoint, TreeNode>()
        {
            {
                DevicesLibExtensionPoint.CommunicationModule, new TreeNode()
                {
                    NodesType = NodesTypes.ExtensionNode,
                    Icon = Properties.Resources.ExtensionNodeIcon_CommunicationModule,
                    IsExternal = true
                }
            },
            { DevicesLibExtensionPoint.Devices, new TreeNode() { NodesType = NodesTypes.DevicesCategory } },
        };

    /// <summary>
    /// Holds the event hub subscriptions so Dispose can end them together.
    /// </summary>
    private readonly DisposableUniqueContainer _subscriptions;
    private readonly IDeviceLibraryExtensionRegistry _deviceLibraryExtensionRegistry;

    /// <summary>
    /// SyncExtensionNodes reads Data, so construction throws if the device has no DeviceData. A
    /// failing Attach is only written to standard error and construction still succeeds;
    /// TryGetSession retries Attach later.
    /// </summary>
    private ApplicationLevelAtLibraryDevice(
        Guid id,
        AtDevice device,
        ILogger<AtNetDevice> logger,
        IDeviceSessionsManager deviceSessionsManager,
        AtNetDeviceService atNetDeviceService,
        IAtEventHub eventHub,
        IDeviceLibraryExtensionRegistry deviceLibraryExtensionRegistry,
        ILocalizedStringsProvider localizedStringProvider,
        AtNetCommChannel? channel = null,
        AtNetExchangeProtocol? protocol = null
        )
    {
        Id = id;
        _device = device;
        _logger = logger;
        _deviceSessionsManager = deviceSessionsManager;
        _atNetDeviceService = atNetDeviceService;
        _channel = channel;
        _protocol = protocol;
        _localizedStringProvider = localizedStringProvider;
        _deviceLibraryExtensionRegistry = deviceLibraryExtensionRegistry;
        SyncExtensionNodes();

        _subscriptions = new DisposableUniqueContainer();
        _subscriptions.AddRange([
            eventHub.Subscribe<ExtensionAdded>(OnExtensionAdded),
            eventHub.Subscribe<ExtensionRemoved>(OnExtensionRemoved),
        ]);

        try
        {
            _deviceSessionsManager.Attach(Id);
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e);
        }
    }

    /// <summary>
    /// Resolves every dependency from the core config, then records the wrapped device in Meta.
    /// </summary>
    public ApplicationLevelAtLibraryDevice(Guid id, AtDevice atDevice, IAdminToolsCoreConfig config,
        AtNetCommChannel? channel = null, AtNetExchangeProtocol? protocol = null)
        : this(
            id, atDevice, config.LoggerFactory.CreateLogger<AtNetDevice>(), config.SessionManager,
            config.DeviceService, config.EventHub, config.DeviceLibraryExtensionRegistry,
            config.LocalizedStringsProvider,
            channel,
            protocol)
    {
        // Exposes the raw AtDevice under the "AtDevice" key to code that only holds this wrapper.
        Meta["AtDevice"] = atDevice;
    }

    public Guid Id { get; }

    /// <summary>
    /// The data belongs to the wrapped device. Reading throws when it is missing, and setting
    /// always throws.
    /// </summary>
    public DeviceData Data
    {
        get => _device.DeviceData ?? throw new ArgumentNullException("Device data is null");
        set => throw new InvalidOperationException("Set device data is not allowed");
    }

    /// <summary>
    /// Closes an opening or opened session first, then stores the new channel id through the device
    /// service. Only ApplicationLevelAtNetCommChanel carries an id, so any other channel, or null,
    /// is stored as null. The service calls block the caller until they finish.
    /// </summary>
    public void SetCommChannel(AtNetCommChannel? communicationChannel)
    {
        var session = _deviceSessionsManager.GetSession(Id);
        if (session?.Status is DeviceSessionStatus.Opening or DeviceSessionStatus.Opened)
        {
            _deviceSessionsManager.CloseSession(Id);
        }

        Guid? id = null;
        if (communicationChannel is ApplicationLevelAtNetCommChanel channel)
        {
            id = channel.Id;
        }

        var oldValue = _atNetDeviceService.GetDeviceChannelLibrarySettingsId(Id).Result;

        // Writes only when the stored id differs, so setting the same channel again does not
        // rewrite storage.
        if (oldValue != id)
            _atNetDeviceService.SetDeviceChannelLibrarySettingsId(Id, id).GetAwaiter().GetResult();

        _channel = communicationChannel;
        // If the manager still returns a session, the new channel is bound to it. With no session,
        // nothing is bound here.
        _deviceSessionsManager.GetSession(Id)?.BindChannel(communicationChannel);
    }

    public AtNetCommChannel? GetAtLibraryCommChannel() => _channel;

    /// <summary>
    /// The session is closed before every protocol change, even when the protocol stays the same. A
    /// non-null protocol that is not ApplicationLevelAtLibraryExchangeProtocol throws
    /// ArgumentNullException before anything is stored; null clears the stored id.
    /// </summary>
    public void SetExchangeProtocol(AtNetExchangeProtocol? exchangeProtocol)
    {
        _deviceSessionsManager.CloseSession(Id);

        Guid? exchangeProtocolId = null;
        if (exchangeProtocol != null)
        {
            var protocol = exchangeProtocol as ApplicationLevelAtLibraryExchangeProtocol;
            exchangeProtocolId = (exchangeProtocol as ApplicationLevelAtLibraryExchangeProtocol)?.Id;
            ArgumentNullException.ThrowIfNull(protocol, nameof(protocol));
        }

        var oldValue = _atNetDeviceService.GetDeviceProtocolLibrarySettingsId(Id).Result;

        if (oldValue != exchangeProtocolId)
            _atNetDeviceService
                .SetDeviceProtocolLibrarySettingsId(Id, exchangeProtocolId)
                .GetAwaiter().GetResult();

        _protocol = exchangeProtocol;

    }

    /// <summary>
    /// The reloaded tree may no longer contain the extension roots, so SyncExtensionNodes adds
    /// non-empty roots back and drops stale children.
    /// </summary>
    public void Reload()
    {
        _device.Reload();
        SyncExtensionNodes();
    }

    /// <summary>
    /// Returns the result of the last step that set it. That is the session open, the last external
    /// page exchange (success), or the device exchange of library pages. When a general exception
    /// occurs, it returns ERR_OTHER instead. A failed automatic open with no existing session
    /// throws, and the outer finally still releases the lock.
    /// </summary>
    public async Task<ReturnResult> ExchangeExecute(
        Actions action,
        List<TreeNode> nodes,
        UpdateProgressDelegate progressUpdate,
        RefreshView rview,
        CancellationToken cancellationToken = default)
    {
        await _accessSemaphore.WaitAsync(cancellationToken).ConfigureAwait(true);
        try
        {
            // Flattens the passed nodes together with all their descendants, so parameters on
            // child pages are included.
            var treeLeafs = nodes.LinearizeTree(it => it.TreeNodes ?? new ObservableCollection<TreeNode>());

            // Each parameter on those pages copies its State to the matching device parameter. The
            // same sequence is used again in the finally block to settle device states after the
            // exchange.
            var parameters = treeLeafs
                .Where(it => it.PageObj != null)
                .Select(it => it.PageObj)
                .SelectMany(it => it?.Groups ?? new List<Group>())
                .SelectMany(it => it.Parameters)
                .Iter(UpdateStateParameterFromNode);

            var res = new ReturnResult();

            var session = _deviceSessionsManager.GetSession(Id);
            // No session yet: open one. A failure here throws instead of returning a result.
            if (session == null)
            {
                var sessionOpenResult = await Task.Run(() => OpenSession(new DeviceInformation(), cancellationToken));
                res = sessionOpenResult;
                if (sessionOpenResult.ErrorCode != LibErrCodes.ERR_NOERR)
                {
                    throw new InvalidOperationException("Fail to open session");
                }

                session = _deviceSessionsManager.GetSession(Id);
                if (session == null || session.Status == DeviceSessionStatus.Closed)
                {
                    throw new Exception("Internal error during auto open session");
                }
            }

            // A closed session is reopened. A failing open returns its own result, and
            // cancellation maps to ERR_COMPORT_OPEN. Settings exceptions propagate. Any other
            // error closes the session, keeps the message and still goes on to the exchange.
            if (session.Status == DeviceSessionStatus.Closed)
            {
                try
                {
                    var exchangeOpenResult = await Task.Run(() => OpenSession(new DeviceInformation(), cancellationToken));
                    res = exchangeOpenResult;
                    if (exchangeOpenResult.ErrorCode != LibErrCodes.ERR_NOERR)
                    {
                        return res;
                    }
                }
                catch (OperationCanceledException)
                {
                    return res.Reset().SetErrorCode(LibErrCodes.ERR_COMPORT_OPEN).SetErrorDescription("Operation was cancelled");
                }
                catch (AtInvalidParameterSettingsException)
                {
                    throw;
                }
                catch (Exception e)
                {
                    try
                    {
                        await session.Close();
                    }
                    catch { }

                    res.SetErrorDescription(e.Message);
                }
            }

            try
            {
                // Short pause after opening. Cancelling here is reported like any other
                // cancellation below.
                await Task.Delay(100, cancellationToken);

                // Splits the flattened nodes by IsExternal. True holds extension nodes exchanged
                // directly here; false holds library nodes passed to the device.
                var results = new Dictionary<bool, HashSet<TreeNode>>()
                {
                    { true, new HashSet<TreeNode>() }, { false, new HashSet<TreeNode>() },
                };
                // сортируем
                foreach (var check in nodes.LinearizeTree(it => it.TreeNodes ?? new ObservableCollection<TreeNode>()))
                {
                    results[check.IsExternal].Add(check);
                }

                var ctx = new PageExchangeContext(action, session);

                // Auto-disconnect is switched off (-1) while external pages exchange, so the
                // session is not dropped between pages, then the saved value is restored.
                var currentSecondsToDisconnect = session.SecondsToDisconnect;
                session.SecondsToDisconnect = -1;
                // выполняем запросы внешних узлов
                foreach (var treeNode in results[true])
                {
                    if (treeNode.PageObj == null)
                        continue;

                    var page = treeNode.PageObj;
                    // Each external page exchanges through the shared context and is saved to the
                    // store when one is set. The result is reset to success after every page.
                    await page.Exchange(ctx, cancellationToken).ConfigureAwait(true);
                    res = new ReturnResult();
                    res.ErrorCode = LibErrCodes.ERR_NOERR;
                    if (_device.Store != null)
                        page.Save(_device.Store);
                }

                session.UpdateLastActivity();
                // восстанавливаем авторазрыв сессии
                session.SecondsToDisconnect = currentSecondsToDisconnect;

                if (results[false].Count > 0)
                {
                    // делаем предварительную выборку по наличию модифицированных параметров или установленным в true атрибутам сheck
                    var preFilter = new HashSet<TreeNode>();
                    // The already linearized set is linearized again, so non-external descendants of
                    // library nodes are also considered; the HashSet keeps each node once.
                    foreach (var check in results[false].LinearizeTree(it => it.TreeNodes ?? new ObservableCollection<TreeNode>()).Where(it => !it.IsExternal))
                    {
                        // A node qualifies if any parameter on its page is Modified.
                        if (check.PageObj?.Groups.SelectMany(it => it.Parameters).Any(it => it.State == ParStates.Modified) == true)
                        {
                            preFilter.Add(check);
                        }

                        // It also qualifies if its page data derives from PageDataBase and the
                        // node or all of its children are checked.
                        if (check.PageObj?.Data != null && check.PageObj.Data.GetType().IsSubclassOf(typeof(PageDataBase)))
                        {
                            if (check.CheckAll || check.Checked)
                            {
                                preFilter.Add(check);
                            }
                        }
                    }

                    var realNodes = preFilter.Where(it => it.PageObj != null).ToList();
                    if (realNodes.Count > 0)
                    {
                        // The device exchange runs on the thread pool with the same session and
                        // progress callbacks, and its result becomes the return value.
                        var resExchangeWorks = await Task.Run(
                            () => _device.ExchangeExecute(session, action, realNodes, progressUpdate, rview, cancellationToken),
                            cancellationToken).ConfigureAwait(true);
                        res = resExchangeWorks;
                    }
                }

                return res;
            }
            catch (OperationCanceledException)
            {
                return res.Reset().SetErrorCode(LibErrCodes.ERR_COMPORT_OPEN).SetErrorDescription("Operation was cancelled");
            }
            catch (AtInvalidParameterSettingsException)
            {
                throw;
            }
            catch (Exception e)
            {
                try
                {
                    await session.Close();
                }
                catch (Exception) { }

                res.SetErrorDescription(e.Message);
            }
            finally
            {
                // Runs on success, cancellation and error alike. It refreshes the channel state
                // and moves successfully written parameters back to Normal.
                OnOperationComplete();
                parameters.Iter(UpdateStateParameterInDeviceAfterExchange);

                if (action == Actions.Exam)
                {
                    // For Exam, commands go back to Init, but only on pages of the top-level
                    // passed nodes, not their descendants.
                    foreach (var command in nodes.Where(it => it.PageObj != null)
                                 .Select(it => it.PageObj)
                                 .SelectMany(it => it.Commands))
                    {
                        command.State = AtCommandState.Init;
                    }
                }
            }

            // Reached only after the general catch above, so such failures come back as ERR_OTHER.
            return res.Reset().SetErrorCode(LibErrCodes.ERR_OTHER);
        }
        finally
        {
            // Released even when opening the session threw, so later calls are not blocked.
            _accessSemaphore.Release();
        }
    }

    /// <summary>
    /// Searches the whole device tree on every call and returns the first parameter with the same
    /// TagSymbol. If tags repeat, the first match in tree order wins, and an unknown tag gives
    /// null.
    /// </summary>
    private Parameter? FindDeviceParameter(Parameter parameter)
    {
        return Data.TreeNodes
            .LinearizeTree(it => it.TreeNodes ?? new ObservableCollection<TreeNode>())
            .Where(it => it.PageObj != null)
            .SelectMany(it => it.PageObj.Groups)
            .SelectMany(it => it.Parameters)
            .FirstOrDefault(it => it.TagSymbol == parameter.TagSymbol);
    }

    /// <summary>
    /// Copies the caller's State and clears ExecState on the main thread, because device parameters
    /// may be bound to the UI.
    /// </summary>
    private void UpdateStateParameterFromNode(Parameter parameter)
    {
        var deviceParameter = FindDeviceParameter(parameter);
        if (deviceParameter == null)
            return;

        MainThread.CallMainThreadSafe(() =>
        {
            deviceParameter.State = parameter.State;
            deviceParameter.ExecState = ParExecStates.None;
        });
    }

    private void UpdateStateParameterInDeviceAfterExchange(Parameter parameter)
    {
        var deviceParameter = FindDeviceParameter(parameter);
        if (deviceParameter == null)
            return;

        // Only a Modified parameter whose write reported Success becomes Normal. Failed or
        // unexecuted parameters stay Modified, so the next exchange picks them up again.
        if (deviceParameter.State == ParStates.Modified && deviceParameter.ExecState == ParExecStates.Success)
        {
            MainThread.CallMainThreadSafe(() => { deviceParameter.State = ParStates.Normal; });
        }
    }

    /// <summary>
    /// Device text changes first. The root captions are then refreshed, and the sync refreshes them
    /// again along with the extension nodes.
    /// </summary>
    public void LanguageSet(CultureInfo culture)
    {
        _device.LanguageSet(culture);
        UpdateExtensionNodesCaption();
        SyncExtensionNodes();
    }

    public void SetKeyValueStore(IKeyValueStore keyValueStore)
    {
        _device.SetStore(keyValueStore);
    }

    public AtLibraryDevice AsBaseEntity() => this;

    /// <summary>
    /// Ends the lock and event subscriptions only. The session and its manager attachment are left
    /// as they are.
    /// </summary>
    public void Dispose()
    {
        GC.SuppressFinalize(this);
        _accessSemaphore.Dispose();
        _subscriptions.Dispose();
    }

    /// <summary>
    /// Only application-level channels have state to refresh; any other channel, or null, is
    /// skipped.
    /// </summary>
    private void OnOperationComplete()
    {
        if (_channel is not ApplicationLevelAtNetCommChanel commChanel)
            return;

        commChanel.UpdateState();
    }

    /// <summary>
    /// Brings the two extension roots in line with the registry for this device's library and
    /// version symbols. Example: the registry returns A and B while a root holds A and C. C is
    /// removed, B is added, and A stays.
    /// </summary>
    private void SyncExtensionNodes()
    {
        UpdateExtensionNodesCaption();
        var extensionNodes =
            _deviceLibraryExtensionRegistry
                .GetExtensions(Data.DeviceVersionObj.DeviceLibrary.Symbol, Data.DeviceVersionObj.Symbol)
                .OfType<DeviceLibraryTreeExtensionDescription>().ToArray();

        foreach (var entry in _extensions)
        {
            foreach (var to_remove in (entry.Value.TreeNodes ?? new ObservableCollection<TreeNode>()).ToList()
                         .Where(it => extensionNodes.All(x => x != it.SourceTag)))
            {
                entry.Value.TreeNodes?.Remove(to_remove);
            }

            // A root left with no children is taken out of the device tree; null children count as
            // empty.
            if ((entry.Value.TreeNodes?.Count ?? 0) == 0 && Data.TreeNodes.Contains(entry.Value))
                Data.TreeNodes.Remove(entry.Value);
        }

        if (extensionNodes.Length > 0)
        {
            foreach (var extensionNode in extensionNodes)
            {
                try
                {
                    // Errors are logged per extension, so one failing factory does not stop the
                    // others from being added.
                    HandleExtensionNode(extensionNode);
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "Error while handling extension node; Error: {@ex}", ex);
                }
            }
        }

        // Roots that now have children are added to the device tree once, without duplicates.
        foreach (var nodes in _extensions)
        {
            if (nodes.Value.TreeNodes?.Any() == true)
            {
                if (!Data.TreeNodes.Contains(nodes.Value))
                {
                    Data.TreeNodes.Add(nodes.Value);
                }
            }
        }
    }

    /// <summary>
    /// Skips an extension already present anywhere under its root by SourceTag, so repeated syncs
    /// do not add duplicates.
    /// </summary>
    private void HandleExtensionNode(DeviceLibraryTreeExtensionDescription it)
    {
        // Unknown extension points fall back to the Devices root.
        var targetRoot = it.ExtensionPoint switch
        {
            DevicesLibExtensionPoint.CommunicationModule => _extensions[DevicesLibExtensionPoint.CommunicationModule],
            DevicesLibExtensionPoint.Devices => _extensions[DevicesLibExtensionPoint.Devices],
            _ => _extensions[DevicesLibExtensionPoint.Devices]
        };

        var final_targetRoot = targetRoot;

        if (final_targetRoot.Linearize(x => x.TreeNodes ?? new ObservableCollection<TreeNode>()).Any(x => x.SourceTag == it))
        {
            return;
        }

        // The factory receives this device's id as a string to build its subtree.
        var addNode = it.RootNodeFactory(Id.ToString());

        addNode.SourceTag = it;
        // добавляем внешним нодам небазовые типы всех узлов
        foreach (var ex_element in addNode.Linearize(x => x.TreeNodes ?? new ObservableCollection<TreeNode>()).ToHashSet())
        {
            ex_element.IsExternal = true;
            ex_element.SourceTag = it;
            // Node type is copied from the root: ExtensionNode under the communication module
            // root, DevicesCategory under the devices root.
            ex_element.NodesType = targetRoot.NodesType;
            if (ex_element.PageObj != null && _device.Store != null)
            {
                ex_element.PageObj.Load(_device.Store);
            }
        }

        final_targetRoot.TreeNodes ??= new ObservableCollection<TreeNode>();
        targetRoot.TreeNodes.Add(addNode);
    }

    /// <summary>
    /// Keys are built from the extension point name, for example "ExtensionNodeCaption_Devices". An
    /// icon is replaced only when the resource exists as a byte array; otherwise the root keeps its
    /// current icon.
    /// </summary>
    private void UpdateExtensionNodesCaption()
    {
        foreach (var extN in _extensions)
        {
            extN.Value.Caption = _localizedStringProvider[$"ExtensionNodeCaption_{extN.Key}"];

            var icon = Properties.Resources.ResourceManager.GetObject($"ExtensionNodeIcon_{extN.Key}") as byte[];
            if (icon != null)
                extN.Value.Icon = icon;
        }
    }

    private void OnExtensionRemoved(object sender, ExtensionRemoved e)
    {
        // Reacts only to tree extensions for this device's version symbol; other descriptions
        // leave the tree unchanged.
        if (e.DeviceLibraryExtensionDescription is not DeviceLibraryTreeExtensionDescription)
            return;
        if (_device.DeviceData?.DeviceVersionObj.Symbol != e.DeviceLibraryExtensionDescription.DeviceLibraryVersion) return;
        SyncExtensionNodes();
    }

    private void OnExtensionAdded(object sender, ExtensionAdded e)
    {
        // Same filter as removal: only tree extensions whose version symbol matches this device
        // trigger a sync.
        if (e.DeviceLibraryExtensionDescription is not DeviceLibraryTreeExtensionDescription)
            return;
        if (_device.DeviceData?.DeviceVersionObj.Symbol != e.DeviceLibraryExtensionDescription.DeviceLibraryVersion) return;
        SyncExtensionNodes();
    }

    /// <summary>
    /// Takes the session, sets auto-disconnect from the device's session timeout (-1 when none is
    /// given) and opens through the device. After a successful open, each auth extension's
    /// after-auth handler runs in order. Cancellation returns ERR_COMPORT_OPEN, and other
    /// exceptions are logged and return ERR_DEVEXCEPT.
    /// </summary>
    public virtual async Task<ReturnResult> OpenSession(DeviceInformation devInfo, CancellationToken cancellationToken)
    {
        var session = TryGetSession();
        if (session == null)
        {
            // Even after the retries in TryGetSession, the manager still has no session for this
            // id.
            return ReturnResult.Create(LibErrCodes.ERR_COMPORT_OPEN, _localizedStringProvider["ERROR_MSG_OPEN_SESSION_FAULT"]);
        }

        try
        {
            session.SecondsToDisconnect = Data.Session?.Timeout ?? -1;
            var result = await _device.OpenSession(session, devInfo, cancellationToken);
            if (result.ErrorCode != LibErrCodes.ERR_NOERR)
                return result;
            // Cancellation after a successful open returns that success without running the auth
            // handlers.
            if (cancellationToken.IsCancellationRequested)
                return result;

            var extensionNodes =
                _deviceLibraryExtensionRegistry
                    .GetExtensions(Data.DeviceVersionObj.DeviceLibrary.Symbol, Data.DeviceVersionObj.Symbol)
                    .OfType<DeviceLibraryAuthExtensionDescription>();

            foreach (var extension in extensionNodes)
            {
                await extension.OnAfterAuthHandler(this, session, cancellationToken);
            }

            return result;
        }
        catch (OperationCanceledException)
        {
            return ReturnResult.Create(LibErrCodes.ERR_COMPORT_OPEN, _localizedStringProvider["ERROR_MSG_OPERATION_CANCELLED"]);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error during open session; Error: {ex} ", e);
        }
        finally
        {
            OnOperationComplete();
        }

        return ReturnResult.Create(LibErrCodes.ERR_DEVEXCEPT, _localizedStringProvider["ERROR_MSG_OPEN_SESSION_FAULT"]);
    }

    /// <summary>
    /// No session, or a status at or below Closed in the enum's order, returns OK without touching
    /// the device. Otherwise the device closes first, then the manager. Exceptions propagate, but
    /// the channel state is still refreshed.
    /// </summary>
    public async Task<ReturnResult> CloseSession(CancellationToken cancellationToken = default)
    {
        try
        {
            var session = _deviceSessionsManager.GetSession(Id);
            if (session == null) return ReturnResult.OK;

            session.SecondsToDisconnect = Data.Session?.Timeout ?? -1;

            var result = ReturnResult.OK;
            if (session.Status <= DeviceSessionStatus.Closed) return result;

            result = await _device.CloseSession(session, cancellationToken);
            await _deviceSessionsManager.CloseSession(Id);
            return result;
        }
        finally
        {
            OnOperationComplete();
        }
    }

    /// <summary>
    /// Makes up to getSessionAttempts lookups and calls Attach after each miss, returning null if
    /// all of them fail. With zero or fewer attempts, it returns null without a lookup.
    /// </summary>
    private IDeviceSession? TryGetSession(int getSessionAttempts = 5)
    {
        IDeviceSession? session = null;
        for (int i = 0; i < getSessionAttempts; i++)
        {
            session = _deviceSessionsManager.GetSession(Id);
            if (session != null)
                break;
            _deviceSessionsManager.Attach(Id);
        }

        return session;
    }

    public static string NetDeviceIdKey { get; } = "NetDeviceIdKey";
}
