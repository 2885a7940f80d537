/*
 * Declares per-device session management keyed by device id. Devices can be attached and detached,
 * and their sessions opened, closed and queried for status. It also runs device exchanges: method
 * calls, measurement and event reads over a time range, and state reads and writes. Five of the
 * six exchange methods take a cancellation token.
 */
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Core.Model;

namespace Oblatia.AdminTools.Core.Abstractions;

public interface IDeviceSessionsManager
{
    IEnumerable<IDeviceSession> Sessions { get; }
    /// <summary>
    /// The indexer declares a non-nullable session, while GetSession declares a nullable one.
    /// </summary>
    IDeviceSession this[Guid deviceId] { get; }

    void Attach(Guid deviceId);
    Task<bool> CloseSession(Guid deviceId);
    Task Detach(Guid deviceId);
    IDeviceSession? GetSession(Guid deviceId);
    DeviceSessionStatus GetSessionStatus(Guid deviceId);
    Task<bool> OpenSession(Guid deviceId, CancellationToken cancellation = default);
    Task InvokeMethod(Guid deviceId, string method, params object[] parameters);
    /// <summary>
    /// Results come back as an array of descriptor and sequence pairs.
    /// </summary>
    Task<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>[]> ReadMeasurements(
		Guid deviceId,
        IEnumerable<MeasurementDescriptor> measurementDescriptors,
        DateTime start,
        DateTime end,
        CancellationToken cancellation = default
    );

	Task<TimestampSequence<Event>> ReadEvents(
		Guid deviceId,
	    string eventType,
	    DateTime start,
	    DateTime end,
	    CancellationToken cancellation = default
	);

	Task<string> ReadState(Guid deviceId, string state, CancellationToken cancellation = default);
    /// <summary>
    /// Generic overload of ReadState that returns the state as T instead of a string.
    /// </summary>
    Task<T> ReadState<T>(Guid deviceId, string state, CancellationToken cancellation = default);
    Task WriteState(Guid deviceId, string state, string value, CancellationToken cancellation = default);
}
