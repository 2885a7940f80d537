/*
 * Abstract base for one device that a library creates. It keeps a key-value store and notifies
 * subclasses when that store changes. All session and data work is left to derived classes: each
 * exchange, open or close call receives the IDeviceSession to use, and the Inject overloads accept
 * measurements, events and state values.
 */
using Oblatia.AdminTools.DataModel.Contracts;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Model;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.DataModel.UILib;
public abstract class AtDevice
{
    /// <summary>
    /// Stays null until SetStore runs. Store returns it without a check, so reading Store earlier
    /// yields null.
    /// </summary>
    private IKeyValueStore? _store;
    
    public virtual DeviceData DeviceData { get; init; }
    public IKeyValueStore Store => _store!;

    public void SetStore(IKeyValueStore keyValueStore)
    {
        // Passing the same instance again does nothing, so OnStoreSet runs once per distinct store
        // rather than once per call.
        if (_store != keyValueStore)
        {
            _store = keyValueStore;
            OnStoreSet();
        }
    }

    /// <summary>
    /// Called after _store has been updated, so overrides can already read Store.
    /// </summary>
    protected virtual void OnStoreSet()
    {
    }

    public abstract Task<DeviceVersion> TryGetDeviceVersion(IDeviceSession session, CancellationToken cancellationToken = default);

    public abstract Task<ActionResult> OpenSession(IDeviceSession session, DeviceInformation devInfo, CancellationToken cancellation = default);

    public abstract Task<ActionResult> CloseSession(IDeviceSession session, CancellationToken cancellation = default);

    /// <summary>
    /// This overload works on tree nodes and also receives a RefreshView, whose fields are public
    /// and settable.
    /// </summary>
    public abstract Task<ActionResult> Exchange(IDeviceSession session, Actions action, List<TreeNode> nodes, UpdateProgressDelegate progressUpdate, RefreshView rview, CancellationToken cancellationToken = default);

    public abstract void SetCulture(CultureInfo culture);

    public abstract Task<ActionResult> Exchange(IDeviceSession session, Actions action, IEnumerable<Parameter> parameters, UpdateProgressDelegate progressUpdate, CancellationToken cancellationToken = default);

    public abstract void Reload();

    public abstract void Inject(MeasurementDescriptor measurementDescriptor, TimestampSequence<Measurement> dataSequence);

    public abstract void Inject(Hes.Exchanger.Core.Model.Event e);
    public abstract void Inject(StateDescriptor state, string value);
}
