/*
 * Builds a device's configuration from a device library assembly and drives its exchange sessions.
 * Configuration is resolved through a dependency-injection container that is given this instance
 * and a shared session provider. DeviceData tree nodes are then rebuilt from that configuration in
 * a fixed node-type order. OpenSession, Exchange and CloseSession each first record their session
 * in the provider, so resolved services see the current one. Reload and culture changes re-resolve
 * the configuration, rebuild the tree and reload pages from the Store, while Inject calls go to
 * replaceable strategies.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Contracts;
using Oblatia.AdminTools.DataModel.UILib;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDevice.Exchange.Tasks;
using Oblatia.AdminTools.Libs.CEDevice.Injection;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Abstractions.CEInterface;
using Oblatia.Hes.Exchanger.Core.Abstractions.Extensions;
using Oblatia.Hes.Exchanger.Core.Model;
using Microsoft.Extensions.DependencyInjection;


namespace Oblatia.AdminTools.Libs.CEDevice;

public abstract class CEDeviceBase : AtDevice
{
    /// <summary>
    /// Root nodes sort by their index in this array. A type not listed gets IndexOf -1 and so sorts
    /// before every listed type.
    /// </summary>
    private static readonly NodesTypes[] NodeOrder =
    [
        NodesTypes.bCard,
        NodesTypes.bTable,
        NodesTypes.bTiming,
        NodesTypes.bSetting,
        NodesTypes.bLog,
        NodesTypes.bAlarm,
        NodesTypes.bSecurity,
        NodesTypes.bFirmware,
    ];
    /// <summary>
    /// The same instance is registered as a singleton in ResolveConfiguration, so library services
    /// read whichever session was set most recently by the session methods.
    /// </summary>
    private DeviceSessionProvider SessionProvider { get; } = new();

    private readonly ICEStringLocalizer _localizer;
    private readonly Hes.Exchanger.Core.Abstractions.Runtime _runtime;
    private readonly Internal.LibraryResolver _libraryResolver;
    private readonly CEDeviceSettings _settings;
    private Assembly _assembly;

    // ReSharper disable once InconsistentNaming
    private CultureInfo _prevCulture = null;

    public CEDeviceBase(CEDeviceSettings settings)
    {
        _settings = settings;
        _assembly = settings.Assembly;
        _localizer = settings.StringLocalizer;
        // Seeding from the localizer means a later SetCulture with this same culture does not
        // trigger a reload.
        _prevCulture = settings.StringLocalizer.CurrentCulture;
        _runtime = settings.Runtime;
        // The resolver and Version must both be set before ResolveConfiguration runs, because
        // resolution uses the resolver and passes Version.
        _libraryResolver = new Internal.LibraryResolver(settings.Version.DeviceLibrary, _localizer, settings.Runtime);
        Version = settings.Version;
        Configuration = ResolveConfiguration();
        DeviceData = new DataModel.DeviceData(Version);
        ResetDeviceDataTreeNodesFromConfiguration();

        // The strategies read Configuration through a delegate, so after ReloadConfiguration
        // replaces it they see the new value.
        InjectMeasurementStrategy = new InjectMeasurementStrategy
        {
            ConfigurationProvider = () => Configuration,
        };
        InjectEventsStrategy = new InjectEventsStrategy
        {
            ConfigurationProvider = () => Configuration,
        };

        // State injection does nothing by default. Derived classes can replace it through the
        // protected setter.
        InjectStateStrategy = NullInjectStateStrategy.Instance;
    }

    public override async Task<ReturnResult> OpenSession(IDeviceSession session, DeviceInformation devInfo, CancellationToken cancellation = default)
    {
        SessionProvider.SetCurrentSession(session);
        // The version is filled in only when the caller left it null.
        devInfo.DeviceVersionObj ??= Version;
        // The handler is registered before Open so that OnSessionOpeningCallback can act while the
        // session opens.
        session.SetConfigHandler(OnSessionOpeningCallback);
        await session.Open(cancellation);

        // If the session is still Close after Open, the call returns ErrSessionCloseStatus and the
        // completion callback is skipped.
        if (session.Status == DeviceSessionStatus.Close)
        {
            return new ReturnResult() { ErrorCode = LibErrCodes.ErrSessionCloseStatus, ErrorDescription = "" };
        }

        await OnSessionOpenCompleteCallback(session, devInfo);
        return new ReturnResult() { ErrorCode = LibErrCodes.ErrSuccess, ErrorDescription = "" };
    }

    public override async Task<ReturnResult> Exchange(IDeviceSession session, Actions action,
        IEnumerable<Parameter> parameters,
        UpdateProgressDelegate progressUpdate,
        CancellationToken cancellationToken = default)
    {
        SessionProvider.SetCurrentSession(session);
        // A new handler is made for each call and bound to the configuration current at that
        // moment.
        var handler = new ParametersExchangeHandler(session, Configuration, action, parameters);
        return await handler.Exchange(cancellationToken);
    }

    protected virtual Task OnSessionOpenCompleteCallback(IDeviceSession session, DeviceInformation devInfo) =>
        Task.CompletedTask;

    protected virtual void OnSessionOpeningCallback(DeviceConfiguration config)
    {
    }

    public override async Task<ReturnResult> CloseSession(IDeviceSession session, CancellationToken cancellation = default)
    {
        SessionProvider.SetCurrentSession(session);
        await session.CloseSoft(cancellation);
        return new ReturnResult { ErrorCode = LibErrCodes.ErrSuccess, ErrorDescription = "" };
    }

    /// <summary>
    /// With no Store, this returns null and SaveValue does nothing.
    /// </summary>
    public string GetStoredValue(string key) => Store?.Load(key);
    public void SaveValue(string key, string value)
    {
        Store?.Save(key, value);
    }
    
    public CEDeviceConfiguration Configuration { get; private set; }
    
    public new DeviceVersion Version { get; private set; }

    public override void Reload()
    {
        ReloadConfiguration();
        OnStoreSet();
    }

    #region Inject strategies

    protected IInjectMeasurementStrategy InjectMeasurementStrategy { get; set; }
    
    protected IInjectEventsStrategy InjectEventsStrategy { get; set; }
    protected IInjectStateStrategy InjectStateStrategy { get; set; }

    public override void Inject(MeasurementDescriptor measurementDescriptor,
        TimestampSequence<Measurement> dataSequence) =>
        InjectMeasurementStrategy.Inject(measurementDescriptor, dataSequence);

    public override void Inject(Hes.Exchanger.Core.Model.Event e) => InjectEventsStrategy.Inject(e);

    public override void Inject(StateDescriptor state, string value) => InjectStateStrategy.Inject(state, value);

    #endregion

    /// <summary>
    /// Производит новое разрешение конфигурации
    /// </summary>
    public void ReloadConfiguration()
    {
        if (DeviceData == null)
        {
            throw new Exception("Device data is null");
        }
        // Version is taken from DeviceData, so a version changed there is used by the next
        // resolve.
        Version = DeviceData.DeviceVersionObj;
        Configuration = ResolveConfiguration();
        ResetDeviceDataTreeNodesFromConfiguration();
    }

    /// <summary>
    /// Производит заполнение узлов DeviceData из конфигурации
    /// </summary>
    private void ResetDeviceDataTreeNodesFromConfiguration()
    {
        if (DeviceData == null) return;
        // Clearing first means the tree is replaced, not merged with old nodes.
        DeviceData.TreeNodes.Clear();
        var nodes = new ObservableCollection<TreeNode>(Configuration.Nodes.Values);
        SortRootNodes(nodes);
        foreach (var node in nodes)
        {
            DeviceData.TreeNodes.Add(node);
        }
    }

    protected virtual void SortRootNodes(ObservableCollection<TreeNode> nodes)
    {
        var list = nodes.ToList();
        // For example, bTable has index 1 and bLog has index 4, so bTable comes first. List.Sort
        // is not stable, so nodes of the same type may change order.
        list.Sort((a, b) =>
        {
            var idxA = Array.IndexOf(NodeOrder, a.NodesType);
            var idxB = Array.IndexOf(NodeOrder, b.NodesType);
            return idxA.CompareTo(idxB);
        });
        for (int i = 0; i < list.Count; i++)
        {
            // Positions before i already hold their final items, so IndexOf finds list[i] at i or
            // later. Moving it to i keeps the earlier items in place.
            nodes.Move(nodes.IndexOf(list[i]), i);
        }
    }

    /// <inheritdoc/>
    public override void SetCulture(CultureInfo culture)
    {
        if (!Equals(_localizer.CurrentCulture, culture))
        {
            _localizer.SetCulture(culture);
        }
        // Configuration is rebuilt and pages are reloaded only when the culture differs from the
        // one last passed in.
        if (!Equals(_prevCulture, culture))
        {
            ReloadConfiguration();
            OnStoreSet();
        }
        _prevCulture = culture;
    }
    
    // ReSharper disable once InconsistentNaming
    protected override void OnStoreSet()
    {
        if (Store == null)
            return;

        // Nested children are flattened as well, and a null child collection counts as empty. If
        // DeviceData is null, pages is null and becomes empty below.
        var pages = DeviceData
            ?.TreeNodes
            .LinearizeTree(x => x.TreeNodes ?? new ObservableCollection<TreeNode>())
            .Where(x => x.PageObj != null)
            .Select(x => x.PageObj);
        var enumerable = pages ?? [];
        foreach (var page in enumerable)
        {
            if (page == null)
            {
                continue;
            }
            // A failing page is logged and skipped, so the remaining pages still load.
            try
            {
                page.Load(Store);
            }
            catch (Exception e)
            {
                _runtime.LogError("Error during loading node! : "+ e.Message);
            }
        }
        // The base handler runs only after every page has loaded from the Store.
        base.OnStoreSet();
    }
    
    protected CEDeviceConfiguration ResolveConfiguration() =>
        _libraryResolver.ConfigureServices(o =>
            {
                // These registrations let library-resolved services reach this device and the
                // current session. OnConfigureServices runs after them so derived classes can add
                // their own.
                o.AddSingleton<CEDeviceBase>(this);
                o.AddSingleton<CEDeviceContext>();
                o.AddSingleton<IDeviceSessionProvider>(SessionProvider);
                OnConfigureServices(o);
            })
            .ResolveDeviceConfigurationFromAssembly(_assembly, Version, _settings.AdditionalAssemblies);

    protected virtual void OnConfigureServices(IServiceCollection serviceCollection)
    {
    }
}
