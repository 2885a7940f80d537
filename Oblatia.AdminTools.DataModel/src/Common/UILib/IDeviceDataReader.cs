/*
 * Reads device data asynchronously: events of one type within a time range or all of them,
 * measurement series for several descriptors, and named state values as raw text or converted to a
 * type. Every method accepts an optional cancellation token.
 */
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Core.Model;
using AtMeasurementDescriptor = Oblatia.Cloud.Primitives.Common.Models.MeasurementDescriptor;

namespace Oblatia.AdminTools.DataModel.Common.UILib;

public interface IDeviceDataReader
{
    Task<TimestampSequence<Event>> ReadEvents(string eventType, DateTime start, DateTime end, CancellationToken cancellation = default);
    Task<TimestampSequence<Event>> ReadAllEvents(string eventType, CancellationToken cancellation = default);
    /// <summary>
    /// Descriptors here are the Cloud.Primitives measurement descriptor type, through the alias
    /// above.
    /// </summary>
    Task<KeyValuePair<AtMeasurementDescriptor, TimestampSequence<Measurement>>[]> ReadMeasurements(IEnumerable<AtMeasurementDescriptor> measurementDescriptors, DateTime start, DateTime end, CancellationToken cancellation = default);

    Task<string> ReadState(string state, CancellationToken cancellation = default);

    Task<T> ReadState<T>(string state, CancellationToken cancellation = default);
}
