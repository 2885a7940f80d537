/*
 * Defines the contracts a device library's UI implements. The library object describes itself,
 * supplies per-version protocol maps, session data, default channel and protocol settings and
 * device descriptions, and creates device objects. A device opens and closes sessions, exchanges
 * parameters given as tree nodes or as a flat list, and accepts injected measurements, events and
 * states. A per-device context carries the serial number, version, time zone offset, state and
 * stores. Assigning that context to a device pushes it to every page in the device's tree.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.DataModel.Contracts;
using Oblatia.AdminTools.DataModel.UILib;
using Oblatia.AdminTools.Shared;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Model;
using Event = Oblatia.Hes.Exchanger.Core.Model.Event;

namespace Oblatia.AdminTools.DataModel.Common.UILib;

public record HesLibrarySettingInfo(
    string Symbol,
    string LibrarySymbol,
    Func<CultureInfo, string> NameProvider,
    IReadOnlyDictionary<string, string> Settings
)
{
}

public abstract class AtLibraryUI : ILibrary
{
    public abstract string Symbol { get; }
    public abstract string Name { get; }
    public abstract string Description { get; }
    public string TagDesc { get; } = "";

    public abstract byte[] LibraryIcon { get; }
    public abstract string HesDeviceLibSymbol { get; }
    public abstract CeVersion Version { get; }
    public abstract DeviceLibraryFs DeviceLibraryFs { get; }
    public abstract string GetProtocolMap(DeviceVersion version);
    public abstract DeviceSessionData GetDefaultSessionData(DeviceVersion version);

    public abstract AtUILibraryDevice CreateDevice(DeviceVersion version, Runtime runtime);

    public abstract AtDeviceDescription GetDeviceDescription(DeviceVersion version);

    /// <summary>
    /// With a true result, settings is guaranteed non-null; with a false result, callers must not
    /// rely on it.
    /// </summary>
    public abstract bool GetDefaultChannelSettings(DeviceVersion version, [NotNullWhen(true)] out HesLibrarySettingInfo? settings);

    public abstract bool GetDefaultProtocolSettings(DeviceVersion version, [NotNullWhen(true)] out HesLibrarySettingInfo? settings);

    protected AtLibraryUI()
    {
    }
}

public class AtDeviceDescription : IGetSingleInstance<AtDeviceDescription,DeviceVersion>, ICoreOperationWithResultValue<AtDeviceDescription>
{
    public required DeviceVersion Version { get; init; }
    public required IReadOnlyCollection<Parameter> Parameters { get; init; }
    public required  IReadOnlyCollection<Page> Pages { get; init; }
    public IReadOnlyList<Parameter> PluginsParameters { get; set; } = Array.Empty<Parameter>();
}

public class AtDeviceState
{
    public IReadOnlyDictionary<string, PageBase> Pages { get; set; }  = new Dictionary<string, PageBase>();
    public IReadOnlyDictionary<string, Parameter> Parameters { get; set; } = new Dictionary<string, Parameter>();
}

/// <summary>
/// Owner always returns the device passed at construction, and DeviceVersion is fixed there too;
/// the other members can be filled in or replaced later.
/// </summary>
public class AtDeviceContext(AtNetDevice self, DeviceVersion deviceVersion)
{
    public AtNetDevice Owner => self;
    public string? SerialNumber { get; set; }
    public DeviceVersion DeviceVersion { get; } = deviceVersion;
    public TimeSpan? TimeZoneOffset { get; set; }
    public AtDeviceState State { get; set; } = new();
    public IKeyValueStore? Store { get; set; }
    public ItemsStore Items { get; } = new();
}

public abstract class AtUILibraryDevice
{
    public abstract Task<DeviceVersion> TryGetDeviceVersion(IDeviceSession session, CancellationToken cancellationToken=default);
    public abstract Task<ActionResult> OpenSession(IDeviceSession session, CancellationToken cancellation=default);
    public abstract Task<ActionResult> CloseSessionSoft(IDeviceSession session, CancellationToken cancellation=default);
    public abstract Task<ActionResult> Exchange(IDeviceSession session,
        DeviceActionType deviceActionType, List<TreeNode> nodes,
        UpdateProgressDelegate progressUpdate, ParameterValueUpdatedArg rview,
        CancellationToken cancellationToken = default);
    public abstract void SetCulture(System.Globalization.CultureInfo culture);
    public abstract Task<ActionResult> Exchange(IDeviceSession session, DeviceActionType deviceActionType,
        IEnumerable<Parameter> parameters, UpdateProgressDelegate progressUpdate,
        CancellationToken cancellationToken = default);

    public abstract void Reload();

    public abstract void Inject(MeasurementDescriptor measurementDescriptor,
        TimestampSequence<Measurement> dataSequence);
    
    public abstract void Inject(Event e);
    public abstract void Inject(StateDescriptor state, string value);

    /// <summary>
    /// Starts as a null-forgiven null, which is why the DeviceContext setter reads it with
    /// null-conditional access.
    /// </summary>
    public virtual DeviceData DeviceData { get; init; } = null!;

    public string? Id { get; set; }

    AtDeviceContext? _deviceContext;
    public AtDeviceContext DeviceContext
    {
        get => _deviceContext;
        set
        {
            _deviceContext = value;
            // Gathers pages from every tree node into a set, so a page reachable from several
            // nodes is assigned only once. Without device data or nodes the set is empty and only
            // the field changes.
            var pages = DeviceData?.TreeNodes?.SelectMany(x => x.AllPages).ToHashSet() ?? [];
            foreach (var page in pages)
            {
                page.DeviceContext = _deviceContext;
            }
        }
    }

    public IKeyValueStore? Store => _store;
    IKeyValueStore? _store;



    public void SetStore(IKeyValueStore keyValueStore)
    {
        // Passing the same store instance again is ignored, so OnStoreSet runs only when the
        // reference actually changes.
        if(_store == keyValueStore)
            return;

        _store = keyValueStore;
        OnStoreSet();
    }

    /// <summary>
    /// Hook for derived devices. It runs after _store has been updated, so Store already returns
    /// the new value here.
    /// </summary>
    protected virtual void OnStoreSet()
    {

    }
}
