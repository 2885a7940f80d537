/*
 * Wraps a CE100 meter in one device type that picks its real protocol driver at Init time. The
 * configured protocol symbol selects either an IEC 62056-21 device or an SMP-M device, whose
 * Exports are then exposed and whose Init runs with the same arguments. Init must be called first,
 * since it alone sets the inner device. Session, state, map-detection and date-range measurement
 * calls then pass their arguments to that inner device and return its results unchanged. Error
 * messages come from this driver's resources through the localizer shared with the IEC library.
 */
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Model;
using Oblatia.Hes.Exchanger.Drivers.CE100.Properties;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore;
using Oblatia.Hes.Exchanger.Drivers.Iec62056_21;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using static Oblatia.Hes.Exchanger.Drivers.Iec62056_21.IecDeviceLib;

namespace Oblatia.Hes.Exchanger.Drivers.CE100
{
    public class Ce100Device : Device
    {
        /// <summary>
        /// Reuses the IEC library's localizer instance, so a culture set on that instance also
        /// governs the messages this class raises with its own resource keys.
        /// </summary>
        internal static readonly StringLocalizer StringLocalizer = IecDeviceLib.StringLocalizer;
        /// <summary>
        /// Inner driver chosen by Init; it stays null until Init gets past protocol selection, and
        /// each guarded method below throws while it is null.
        /// </summary>
        private Device _device;
        public Ce100Device(Runtime runtime) : base(runtime)
        {
        }

        /// <summary>
        /// Ends the inner device's session; calling it before Init throws the localized
        /// not-initialized error rather than dereferencing null.
        /// </summary>
        public override async Task CompleteSession()
        {
            if (_device == null)
            {
                throw new ArgumentNullException(StringLocalizer[Resources.Error_Device_Not_Initialized]);
            }

            await _device.CompleteSession();
        }
        public override async Task Init(DeviceConfiguration deviceConfiguration,
                                        LibraryStoreBase<IProtocolLibrary> protocols,
                                        LibraryStoreBase<IChannelLibrary> channels)
        {
            // Resolves the protocol library named by the configuration; the resolved library's
            // Symbol, not the configured key, decides which driver is built.
            var protocol = protocols[deviceConfiguration.ProtocolSymbol];

            // Ordinal, case-sensitive comparison: a symbol such as "proto_iec_62056_21" matches
            // neither branch, so it reaches the unsupported-protocol exception and no driver is
            // created.
            if (protocol.Symbol == "PROTO_IEC_62056_21")
            {
                // Both drivers receive this wrapper's runtime, so the wrapper and its inner driver
                // work against the same runtime object.
                _device = new IecDevice(_runtime);
            }
            else if (protocol.Symbol == "PROTO_SMP_M")
            {
                _device = new Ce100SmpmDevice(_runtime);
            }
            else            
                throw new NotImplementedException(string.Format(StringLocalizer[Resources.Error_Protocol_Not_Supported], protocol.Symbol));

            // Exports is taken from the inner device before its Init is awaited, so it stays
            // assigned even if that Init later throws.
            Exports = _device.Exports;

            // The inner driver is initialized with the same configuration and library stores; an
            // exception from it propagates with _device already assigned.
            await _device.Init(deviceConfiguration, protocols, channels);
        }

        public override Task<TimestampSequence<Event>> ReadEvents(string eventType, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        public override Task<TimestampSequence<Event>> ReadEvents(string eventType, int index = 0, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        public override Task<TimestampSequence<Event>> ReadEvents(string eventType, DateTime dtStart, DateTime dtEnd, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        public override Task<TimestampSequence<Measurement>> ReadMeasurement(MeasurementDescriptor measurementDescriptor, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        public override Task<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>[]> ReadMeasurements(IEnumerable<MeasurementDescriptor> measurementDescriptor, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        public override Task<TimestampSequence<Measurement>> ReadMeasurements(MeasurementDescriptor measurementDescriptor, int index = 0, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Passes the descriptor, date range and token through, and returns the inner device's
        /// sequence as is; the guard throws before any exchange if Init has not run.
        /// </summary>
        public override async Task<TimestampSequence<Measurement>> ReadMeasurements(MeasurementDescriptor measurementDescriptor, DateTime dtStart, DateTime dtEnd, CancellationToken cancellationToken = default)
        {
            if (_device == null)
            {
                throw new ArgumentNullException(StringLocalizer[Resources.Error_Device_Not_Initialized]);
            }

            return await _device.ReadMeasurements(measurementDescriptor, dtStart, dtEnd, cancellationToken);
        }

        /// <summary>
        /// Batch form: the whole descriptor list goes to the inner device in one call, and its
        /// array of descriptor/sequence pairs is returned unchanged.
        /// </summary>
        public override async Task<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>[]> ReadMeasurements(IEnumerable<MeasurementDescriptor> measurementDescriptor, DateTime dtStart, DateTime dtEnd, CancellationToken cancellationToken = default)
        {
            if (_device == null)
            {
                throw new ArgumentNullException(StringLocalizer[Resources.Error_Device_Not_Initialized]);
            }

            return await _device.ReadMeasurements(measurementDescriptor, dtStart, dtEnd, cancellationToken);
        }

        /// <summary>
        /// Reads one named state from the inner device; the name is passed on without checks.
        /// </summary>
        public override async Task<string> ReadState(string stateName, CancellationToken cancellationToken = default)
        {
            if (_device == null)
            {
                throw new ArgumentNullException(StringLocalizer[Resources.Error_Device_Not_Initialized]);
            }

            return await _device.ReadState(stateName, cancellationToken);
        }

        /// <summary>
        /// Returns the inner device's name/value pairs for the requested state names.
        /// </summary>
        public override async Task<IEnumerable<KeyValuePair<string, string>>> ReadStates(IEnumerable<string> stateNames, CancellationToken cancellationToken = default)
        {
            if (_device == null)
            {
                throw new ArgumentNullException(StringLocalizer[Resources.Error_Device_Not_Initialized]);
            }

            return await _device.ReadStates(stateNames, cancellationToken);
        }

        /// <summary>
        /// Session state lives in the inner driver; this wrapper only relays its boolean outcome.
        /// </summary>
        public override async Task<bool> StartSession(CancellationToken cancellationToken)
        {
            if (_device == null)
            {
                throw new ArgumentNullException(StringLocalizer[Resources.Error_Device_Not_Initialized]);
            }

            return await _device.StartSession(cancellationToken);
        }

        /// <summary>
        /// Basic variant, relayed the same way; CompleteSessionBasic below is the matching close
        /// call.
        /// </summary>
        public override async Task<bool> StartSessionBasic(CancellationToken cancellationToken)
        {
            if (_device == null)
            {
                throw new ArgumentNullException(StringLocalizer[Resources.Error_Device_Not_Initialized]);
            }

            return await _device.StartSessionBasic(cancellationToken);
        }

        public override Task<bool> CompleteSessionBasic(CancellationToken cancellationToken) => _device.CompleteSessionBasic(cancellationToken);

        /// <summary>
        /// Needs a prior Init even though it receives its own configuration and stores; those
        /// arguments go to the inner driver, whose string result is returned.
        /// </summary>
        public override async Task<string> TryDetectMap(DeviceConfiguration deviceConfiguration, LibraryStoreBase<IProtocolLibrary> protocols, LibraryStoreBase<IChannelLibrary> channels, CancellationToken cancellationToken = default)
        {
            if (_device == null)
            {
                throw new ArgumentNullException(StringLocalizer[Resources.Error_Device_Not_Initialized]);
            }

            return await _device.TryDetectMap(deviceConfiguration, protocols, channels, cancellationToken);
        }

        /// <summary>
        /// Writes one state with an untyped value; the inner driver decides how the value is
        /// converted, and its boolean result is returned.
        /// </summary>
        public override async Task<bool> WriteState(string name, object value, CancellationToken cancellationToken = default)
        {
            if (_device == null)
            {
                throw new ArgumentNullException(StringLocalizer[Resources.Error_Device_Not_Initialized]);
            }

            return await _device.WriteState(name, value, cancellationToken);
        }

        /// <summary>
        /// Batch write of name/value string pairs, sent as one inner call that yields no result.
        /// </summary>
        public override async Task WriteState(IEnumerable<(string name, string value)> states, CancellationToken cancellationToken = default)
        {
            if (_device == null)
            {
                throw new ArgumentNullException(StringLocalizer[Resources.Error_Device_Not_Initialized]);
            }

            await _device.WriteState(states, cancellationToken);
        }
    }
}
