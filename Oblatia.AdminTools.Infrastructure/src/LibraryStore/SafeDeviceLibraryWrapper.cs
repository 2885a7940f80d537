/*
 * Wraps a device library so that setting its culture and creating devices do not throw. Exceptions
 * from SetCulture are discarded, and a failing CreateDevice yields a NullDevice. NullDevice
 * answers every device operation at once with an empty, null or false result.
 * LibraryStoreDefault.ToSafeLibrary creates this wrapper for device libraries.
 */
using Oblatia.AdminTools.Infrastructure.LibraryStore.Internal;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Model;
using Oblatia.Hes.Exchanger.Core.Stubs;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Infrastructure.LibraryStore
{
    internal class SafeDeviceLibraryWrapper : CommonDeviceLib
    {
        public SafeDeviceLibraryWrapper(IDeviceLibrary lib) : base(lib)
        {
        }

        public override void SetCulture(CultureInfo cultureInfo)
        {
           
            
            // Any exception is discarded without a trace, so the caller cannot tell whether the
            // culture was applied.
            try {  base.SetCulture(cultureInfo);}
            catch (Exception) { }
        }


        public override DeviceFactory GetDeviceFactory()
        {
            // The base factory is wrapped on each call; only device creation is guarded, and
            // getting the inner factory runs outside any try.
            return new SafeDeviceFactory(base.GetDeviceFactory());
        }

        internal class SafeDeviceFactory(DeviceFactory deviceFactory) : DeviceFactory
        {
            public override Device CreateDevice()
            {
                // The bare catch turns any failure in the library's CreateDevice into a
                // NullDevice, so callers get a device object instead of an exception.
                try { return deviceFactory.CreateDevice(); }
                catch { return new NullDevice(); }
            }
        }

        /// <summary>
        /// Built on StubRuntime.Instance, so it needs no runtime from the caller, and it keeps no
        /// state of its own.
        /// </summary>
        internal sealed class NullDevice : Device
        {
            public NullDevice() : base(StubRuntime.Instance)
            {
            }

            /// <summary>
            /// Accepts any configuration and library stores, keeps none of them, and completes at
            /// once.
            /// </summary>
            public override Task Init(DeviceConfiguration deviceConfiguration, LibraryStoreBase<IProtocolLibrary> protocols, LibraryStoreBase<IChannelLibrary> channels)
            {
                return Task.CompletedTask;
            }

            /// <summary>
            /// Null means no map was detected.
            /// </summary>
            public override Task<string?> TryDetectMap(DeviceConfiguration deviceConfiguration, LibraryStoreBase<IProtocolLibrary> protocols, LibraryStoreBase<IChannelLibrary> channels, CancellationToken cancellationToken = default)
            {
                return Task.FromResult<string?>(null);
            }

            /// <summary>
            /// Completes immediately; there is no session to end.
            /// </summary>
            public override Task CompleteSession()
            {
                return Task.FromResult(false);
            }

            public override Task<bool> StartSession(CancellationToken cancellationToken)
            {
                // False reports that the session did not start, so callers that check it see the
                // failure.
                return Task.FromResult(false);
            }

            public override Task<string?> ReadState(string stateName, CancellationToken cancellationToken = default)
            {
                // Null for a single state, and an empty sequence for a batch, means no value was
                // read.
                return Task.FromResult<string?>(null);
            }

            public override Task<IEnumerable<KeyValuePair<string, string>>> ReadStates(IEnumerable<string> stateNames, CancellationToken cancellationToken = default)
            {
                return Task.FromResult<IEnumerable<KeyValuePair<string, string>>>(Array.Empty<KeyValuePair<string, string>>());
            }

            /// <summary>
            /// Write attempts report false, and the batch overload below also completes without
            /// writing anything.
            /// </summary>
            public override Task<bool> WriteState(string name, object value, CancellationToken cancellationToken = default)
            {
                return Task.FromResult(false);
            }

            public override Task WriteState(IEnumerable<(string name, string value)> states,
                CancellationToken cancellationToken = default)
            {
                return Task.FromResult(false);
            }

            /// <summary>
            /// Every measurement read returns a new empty TimestampSequence or an empty array,
            /// never null, so callers can enumerate the result without a null check.
            /// </summary>
            public override Task<TimestampSequence<Measurement>> ReadMeasurement(MeasurementDescriptor measurementDescriptor,
                CancellationToken cancellationToken = default)
            {
                return Task.FromResult(new TimestampSequence<Measurement>());
            }

            public override Task<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>[]> ReadMeasurements(
                IEnumerable<MeasurementDescriptor> measurementDescriptor, CancellationToken cancellationToken = default)
            {
                return Task.FromResult(Array.Empty<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>());
            }

            public override Task<TimestampSequence<Measurement>> ReadMeasurements(MeasurementDescriptor measurementDescriptor,
                int index = 0, CancellationToken cancellationToken = default)
            {
                return Task.FromResult(new TimestampSequence<Measurement>());
            }

            /// <summary>
            /// The index and date-range arguments are ignored; even dtStart after dtEnd gives the
            /// same empty result.
            /// </summary>
            public override Task<TimestampSequence<Measurement>> ReadMeasurements(MeasurementDescriptor measurementDescriptor,
                DateTime dtStart, DateTime dtEnd, CancellationToken cancellationToken = default)
            {
                return Task.FromResult(new TimestampSequence<Measurement>());
            }

            public override Task<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>[]> ReadMeasurements(
                IEnumerable<MeasurementDescriptor> measurementDescriptor, DateTime dtStart, DateTime dtEnd,
                CancellationToken cancellationToken = default)
            {
                return Task.FromResult(Array.Empty<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>>());
            }

            /// <summary>
            /// Every event overload follows the same rule: a fresh empty sequence, whatever the
            /// type, index or time range.
            /// </summary>
            public override Task<TimestampSequence<Event>> ReadEvents(string eventType, CancellationToken cancellationToken = default)
            {
                return Task.FromResult(new TimestampSequence<Event>());
            }

            public override Task<TimestampSequence<Event>> ReadEvents(string eventType, int index = 0,
                CancellationToken cancellationToken = default)
            {
                return Task.FromResult(new TimestampSequence<Event>());
            }

            public override Task<TimestampSequence<Event>> ReadEvents(string eventType, DateTime dtStart, DateTime dtEnd,
                CancellationToken cancellationToken = default)
            {
                return Task.FromResult(new TimestampSequence<Event>());
            }
        }
    }
}
