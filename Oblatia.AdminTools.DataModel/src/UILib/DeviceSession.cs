/*
 * Defines a device session that combines reading states, measurements and events, writing states
 * and invoking named methods behind one interface. A session carries an Id, a status of Offline,
 * Online or Idle, and an optional bound AtNetCommChannel. It also holds activity timing: a
 * last-activity timestamp and idle and disconnect thresholds in seconds. A disconnection check can
 * be suspended and restored.
 */
using Oblatia.AdminTools.DataModel.UILib;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Core.Model;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.DataModel.UILib
{
    public enum DeviceSessionStatus
    {
        Offline,
        Online,
        Idle
    }

    public interface IDeviceSession: IDeviceDataReader, IDeviceDataWriter, IDeviceCommandInvoker
    {
        Guid Id { get; }

        long LastActivityTimestamp { get; }
        int SecondsToIdle { get; set; }
        int SecondsToDisconnect { get; set; }

        DeviceSessionStatus Status { get; }
        AtNetCommChannel? Channel { get; }
        Task Open(CancellationToken cancellation = default);
        Task Close();

        Task RefreshSession(CancellationToken cancellation);

        Task OpenSoft(CancellationToken cancellation);
        Task CloseSoft(CancellationToken cancellation);

        void BindChannel(AtNetCommChannel commChannel);

        /// <summary>
        /// Takes a handler that receives the session itself as its argument.
        /// </summary>
        void SetOnSessionClosedByTimeoutCallback(Action<IDeviceSession> handler);

        Task<string?> TryDetectMap(CancellationToken cancellation = default);
        void UpdateLastActivity();

        void SuspendDisconnectionCheck();
        void RestoreDisconnectionCheck();
        void SetConfigHandler(Action<DeviceConfiguration> config);
    }

    public interface IDeviceCommandInvoker
    {
        Task Invoke(string method, params object[] parameters);
        /// <summary>
        /// The generic Invoke returns its T synchronously and may return null, unlike the
        /// Task-returning overload.
        /// </summary>
        T? Invoke<T>(string method, params object[] parameters)
            where T : class;
    }

    public interface IDeviceDataWriter
    {
        Task<bool> WriteState(string state, string value, CancellationToken cancellation = default);
    }

    public interface IDeviceDataReader
    {
        Task<string?> ReadState(string state, CancellationToken cancellation = default);
        Task<T?> ReadState<T>(string state, CancellationToken cancellation = default);

        /// <summary>
        /// Takes many descriptors over one start-to-end range and returns an array of pairs, each a
        /// descriptor and its timestamp sequence.
        /// </summary>
        Task<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>[]> ReadMeasurements(
            IEnumerable<MeasurementDescriptor> measurementDescriptors,
            DateTime start, DateTime end,
            CancellationToken cancellation = default
        );

        /// <summary>
        /// The result is nullable, so null is a possible outcome for an event type.
        /// </summary>
        Task<TimestampSequence<Event>?> ReadEvents(
            string eventType,
            DateTime start, DateTime end,
            CancellationToken cancellation = default
        );
    }
}
