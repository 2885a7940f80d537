using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Core.Model;

namespace Oblatia.Hes.Exchanger.Core.Abstractions;

/// <summary>
/// A metering device reached through a protocol and a channel taken from the library stores.
/// Init binds them, a session is opened with StartSession and closed with CompleteSession, and
/// states, measurements and events are read in between. Functions beyond these are published by
/// name in <see cref="Exports"/>.
/// </summary>
public abstract class Device
{
    protected Runtime _runtime;

    protected Device(Runtime runtime)
    {
        _runtime = runtime;
    }

    /// <summary>
    /// For a derived device that assigns _runtime itself.
    /// </summary>
    protected Device() { }

    public Runtime Runtime => _runtime;

    /// <summary>
    /// Identity shown in messages; a derived device sets them when it knows them.
    /// </summary>
    public Guid Id { get; protected set; }

    public string DeviceType { get; protected set; } = string.Empty;

    public IReadOnlyDictionary<string, Delegate> Exports { get; protected set; } = new Dictionary<string, Delegate>();

    public abstract Task Init(DeviceConfiguration deviceConfiguration, LibraryStoreBase<IProtocolLibrary> protocols,
        LibraryStoreBase<IChannelLibrary> channels);

    /// <summary>
    /// Finds the protocol map that fits the connected device; null when none does.
    /// </summary>
    public abstract Task<string?> TryDetectMap(DeviceConfiguration deviceConfiguration, LibraryStoreBase<IProtocolLibrary> protocols,
        LibraryStoreBase<IChannelLibrary> channels, CancellationToken cancellationToken = default);

    public abstract Task<bool> StartSession(CancellationToken cancellationToken = default);

    public abstract Task CompleteSession();

    /// <summary>
    /// Opens a session without the full start sequence; by default the full one.
    /// </summary>
    public virtual Task<bool> StartSessionBasic(CancellationToken cancellationToken = default) => StartSession(cancellationToken);

    public virtual async Task<bool> CompleteSessionBasic(CancellationToken cancellationToken = default)
    {
        await CompleteSession();
        return true;
    }

    /// <summary>
    /// Restarts an open session in place. False means it was not restarted, and the caller
    /// closes and opens the session again; a device that cannot restart in place returns false.
    /// </summary>
    public virtual Task<bool> RestartSession(CancellationToken cancellationToken = default) => Task.FromResult(false);

    public abstract Task<string?> ReadState(string stateName, CancellationToken cancellationToken = default);

    /// <summary>
    /// Reads the states one by one; a state read as null is left out.
    /// </summary>
    public virtual async Task<IEnumerable<KeyValuePair<string, string>>> ReadStates(IEnumerable<string> stateNames,
        CancellationToken cancellationToken = default)
    {
        var result = new List<KeyValuePair<string, string>>();
        foreach (var name in stateNames)
        {
            var value = await ReadState(name, cancellationToken);
            if (value != null) result.Add(new(name, value));
        }
        return result;
    }

    public abstract Task<bool> WriteState(string name, object value, CancellationToken cancellationToken = default);

    /// <summary>
    /// Writes the states one by one, in order.
    /// </summary>
    public virtual async Task WriteState(IEnumerable<(string name, string value)> states, CancellationToken cancellationToken = default)
    {
        foreach (var (name, value) in states)
            await WriteState(name, value, cancellationToken);
    }

    public virtual Task<TimestampSequence<Measurement>> ReadMeasurement(MeasurementDescriptor measurementDescriptor,
        CancellationToken cancellationToken = default) => throw Unsupported(measurementDescriptor);

    public virtual async Task<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>[]> ReadMeasurements(
        IEnumerable<MeasurementDescriptor> measurementDescriptor, CancellationToken cancellationToken = default)
    {
        var result = new List<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>();
        foreach (var descriptor in measurementDescriptor)
            result.Add(new(descriptor, await ReadMeasurement(descriptor, cancellationToken)));
        return result.ToArray();
    }

    public virtual Task<TimestampSequence<Measurement>> ReadMeasurements(MeasurementDescriptor measurementDescriptor,
        int index = 0, CancellationToken cancellationToken = default) => throw Unsupported(measurementDescriptor);

    public virtual Task<TimestampSequence<Measurement>> ReadMeasurements(MeasurementDescriptor measurementDescriptor,
        DateTime dtStart, DateTime dtEnd, CancellationToken cancellationToken = default) => throw Unsupported(measurementDescriptor);

    public virtual async Task<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>[]> ReadMeasurements(
        IEnumerable<MeasurementDescriptor> measurementDescriptor, DateTime dtStart, DateTime dtEnd,
        CancellationToken cancellationToken = default)
    {
        var result = new List<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>();
        foreach (var descriptor in measurementDescriptor)
            result.Add(new(descriptor, await ReadMeasurements(descriptor, dtStart, dtEnd, cancellationToken)));
        return result.ToArray();
    }

    public virtual Task<TimestampSequence<Event>> ReadEvents(string eventType, CancellationToken cancellationToken = default) =>
        throw Unsupported(eventType);

    public virtual Task<TimestampSequence<Event>> ReadEvents(string eventType, int index = 0, CancellationToken cancellationToken = default) =>
        throw Unsupported(eventType);

    public virtual Task<TimestampSequence<Event>> ReadEvents(string eventType, DateTime dtStart, DateTime dtEnd,
        CancellationToken cancellationToken = default) => throw Unsupported(eventType);

    private UnsupportedDataException Unsupported(object what) => new($"{GetType().Name}: {what} is not supported");
}
