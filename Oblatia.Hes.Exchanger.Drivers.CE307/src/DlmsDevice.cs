/*
 * Wraps one of three protocol drivers for the CE307 meter and passes platform calls through to it.
 * Init looks up the configured protocol, builds a DLMS, SMP-M or SMP-M Nero driver from that
 * protocol's symbol, and stores it in _device before initializing it with the same configuration,
 * so almost nothing else works until Init has run. Most session, read and write overrides check
 * for a missing driver and then delegate unchanged. The command methods and upgrade members
 * instead switch on the driver's runtime type, call that driver's own method, and throw
 * NotImplementedException for types without support. The constructor gathers the public FUNC_ and
 * METHOD_ methods into Exports so that callers can reach the commands by name.
 */
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Upgrade;
using Oblatia.Hes.Exchanger.Core.Model;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Cloud.Primitives.Exchange.TariffSchedule;
using Oblatia.Cloud.Primitives.Flasher;
using Oblatia.Cloud.Primitives.Exchange.LimitersAndThresholds;
using Oblatia.Cloud.Primitives.Exchange.Commands;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Cloud.Primitives.Common.Models;
using System.Collections.Immutable;
using System.Security.Cryptography;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Extensions;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmNeroCore;
using System.Runtime.CompilerServices;

namespace Oblatia.Hes.Exchanger.Drivers.CE307
{
    /// <summary>
    /// IUpgradable is met only by delegation, so firmware operations work only when Init has chosen
    /// the DLMS driver.
    /// </summary>
    public class DlmsDevice : Device, IUpgradable
    {
        /// <summary>
        /// Taken once from DlmsDeviceLib.StringLocalizer at type initialization. It localizes this
        /// wrapper's error messages, and Init passes its CurrentCulture to DlmsDeviceComm.
        /// </summary>
        internal static readonly StringLocalizer StringLocalizer = DlmsDeviceLib.StringLocalizer;

        private readonly IEnumerable<Tariff> _supportedTariffs;

        /// <summary>
        /// The inner driver that Init chooses. It starts as null despite its non-nullable type. The
        /// guards compare it against null, and in the command switches a null value matches none of
        /// the type patterns, so those calls fall to their default branch.
        /// </summary>
        private Device _device = null!;

        /// <summary>
        /// DeclaredOnly limits the scan to methods declared on DlmsDevice itself, so inherited
        /// public methods never become exports. ToDictionary keys by method name, so a second
        /// overload of, say, FUNC_SET_TIME would raise ArgumentException here, and every
        /// construction of this class would then fail.
        /// </summary>
        public DlmsDevice(Runtime runtime) : base(runtime)
        {
            // The commands the pages invoke by name are the FUNC_ and METHOD_ members below.
            Exports = GetType().GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)
                .Where(x => x.Name.StartsWith("FUNC_") || x.Name.StartsWith("METHOD_"))
                .ToDictionary(x => x.Name, x => ExportUtils.CreateDelegate(x, this));
        }

        /// <summary>
        /// The driver is chosen from the library's Symbol; deviceConfiguration.ProtocolSymbol only
        /// selects the entry in protocols. For example, an entry whose Symbol is "PROTO_SMP_M"
        /// yields an SmpmDevice named after CE307. Any other symbol throws NotImplementedException
        /// with the localized message before _device is assigned, so a driver set by an earlier
        /// Init stays in place. A later successful Init replaces the driver.
        /// </summary>
        public override async Task Init(DeviceConfiguration deviceConfiguration, LibraryStoreBase<IProtocolLibrary> protocols, LibraryStoreBase<IChannelLibrary> channels)
        {
            var protocol = protocols[deviceConfiguration.ProtocolSymbol];

            Device device = protocol.Symbol switch
            {
                "PROTO_DLMS" => new DlmsDeviceComm(_runtime, StringLocalizer.CurrentCulture),
                "PROTO_SMP_M" => new SmpmDevice(_runtime, nameof(CE307)),
                "PROTO_SMP_M_NERO" => new SmpmNeroDevice(_runtime),
                _ => throw new NotImplementedException(string.Format(StringLocalizer[Properties.Resources.MesProtocolNotSupported], protocol.Symbol)),
            };

            // The inner driver receives the same configuration and both library stores, so
            // protocol and channel setup happen inside it, not in this wrapper.
            _device = device;

            await _device.Init(deviceConfiguration, protocols, channels);
        }

        /// <summary>
        /// Each override below that carries this guard has the same shape. It throws while Init has
        /// not assigned a driver; otherwise it awaits the inner driver's method with the same
        /// arguments and returns the result unchanged.
        /// </summary>
        public override async Task<bool> StartSession(CancellationToken cancellationToken = default)
        {
            if (_device == null)
                throw new ArgumentNullException(StringLocalizer[Properties.Resources.MesDeviceNotInitialize]);

            return await _device.StartSession(cancellationToken);
        }

        /// <summary>
        /// The wrapper keeps no session state of its own, so a restart is left wholly to the inner
        /// driver and nothing here needs resetting.
        /// </summary>
        public override async Task<bool> RestartSession(CancellationToken cancellationToken = default)
        {
            if (_device == null)
                throw new ArgumentNullException(StringLocalizer[Properties.Resources.MesDeviceNotInitialize]);

            return await _device.RestartSession(cancellationToken);
        }

        public override async Task<bool> StartSessionBasic(CancellationToken cancellationToken = default)
        {
            if (_device == null)
                throw new ArgumentNullException(StringLocalizer[Properties.Resources.MesDeviceNotInitialize]);

            return await _device.StartSessionBasic(cancellationToken);
        }

        /// <summary>
        /// Unlike CompleteSessionBasic, this returns no success flag, so at this layer a failure
        /// shows up only as an exception from the inner driver.
        /// </summary>
        public override async Task CompleteSession()
        {
            if (_device == null)
                throw new ArgumentNullException(StringLocalizer[Properties.Resources.MesDeviceNotInitialize]);

            await _device.CompleteSession();
        }

        public override async Task<bool> CompleteSessionBasic(CancellationToken cancellationToken)
        {
            if (_device == null)
                throw new ArgumentNullException(StringLocalizer[Properties.Resources.MesDeviceNotInitialize]);

            return await _device.CompleteSessionBasic(cancellationToken);
        }

        public override Task<TimestampSequence<Event>> ReadEvents(string eventType, CancellationToken cancellationToken = default)
        {
            return _device.ReadEvents(eventType, cancellationToken);
        }

        public override async Task<TimestampSequence<Event>> ReadEvents(string eventType, int index = 0, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The range is passed through as given; nothing here orders dtStart and dtEnd or converts
        /// their time zone.
        /// </summary>
        public override async Task<TimestampSequence<Event>> ReadEvents(string eventType, DateTime dtStart, DateTime dtEnd, CancellationToken cancellationToken = default)
        {
            if (_device == null)
                throw new ArgumentNullException(StringLocalizer[Properties.Resources.MesDeviceNotInitialize]);

            return await _device.ReadEvents(eventType, dtStart, dtEnd, cancellationToken);
        }

        public override Task<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>[]> ReadMeasurements(IEnumerable<MeasurementDescriptor> measurementDescriptor, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        public override async Task<TimestampSequence<Measurement>> ReadMeasurement(MeasurementDescriptor measurementDescriptor, CancellationToken cancellationToken = default)
        {
            if (_device == null)
                throw new ArgumentNullException(StringLocalizer[Properties.Resources.MesDeviceNotInitialize]);

            return await _device.ReadMeasurement(measurementDescriptor, cancellationToken);
        }

        public override async Task<TimestampSequence<Measurement>> ReadMeasurements(MeasurementDescriptor measurementDescriptor, int index = 0, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        public override async Task<TimestampSequence<Measurement>> ReadMeasurements(MeasurementDescriptor measurementDescriptor, DateTime dtStart, DateTime dtEnd, CancellationToken cancellationToken = default)
        {
            if (_device == null)
                throw new ArgumentNullException(StringLocalizer[Properties.Resources.MesDeviceNotInitialize]);

            return await _device.ReadMeasurements(measurementDescriptor, dtStart, dtEnd, cancellationToken);
        }

        /// <summary>
        /// The whole descriptor collection goes to the inner driver in one call; the wrapper
        /// neither splits the collection nor merges the results.
        /// </summary>
        public override async Task<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>[]> ReadMeasurements(IEnumerable<MeasurementDescriptor> measurementDescriptor, DateTime dtStart, DateTime dtEnd, CancellationToken cancellationToken = default)
        {
            if (_device == null)
                throw new ArgumentNullException(StringLocalizer[Properties.Resources.MesDeviceNotInitialize]);

            return await _device.ReadMeasurements(measurementDescriptor, dtStart, dtEnd, cancellationToken);
        }

        public override async Task<string> ReadState(string stateName, CancellationToken cancellationToken = default)
        {
            if (_device == null)
                throw new ArgumentNullException(StringLocalizer[Properties.Resources.MesDeviceNotInitialize]);

            return await _device.ReadState(stateName, cancellationToken);
        }


        /// <summary>
        /// This is forwarded as one call, not looped over ReadState, so any batching of the reads
        /// is done by the inner driver.
        /// </summary>
        public override async Task<IEnumerable<KeyValuePair<string, string>>> ReadStates(IEnumerable<string> stateNames, CancellationToken cancellationToken = default)
        {
            if (_device == null)
                throw new ArgumentNullException(StringLocalizer[Properties.Resources.MesDeviceNotInitialize]);

            return await _device.ReadStates(stateNames, cancellationToken);
        }

        /// <summary>
        /// The value is passed on as object, unconverted; this layer applies no type check to it.
        /// </summary>
        public override async Task<bool> WriteState(string name, object value, CancellationToken cancellationToken = default)
        {
            if (_device == null)
                throw new ArgumentNullException(StringLocalizer[Properties.Resources.MesDeviceNotInitialize]);

            return await _device.WriteState(name, value, cancellationToken);
        }

        public override Task WriteState(IEnumerable<(string name, string value)> states, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        #region Commands
        /// <summary>
        /// Commands switch on the runtime type of _device and call the concrete driver's method.
        /// Because these methods are async, the NotImplementedException from default is stored in
        /// the returned Task rather than thrown at the call site. Before Init, a null _device
        /// reaches default.
        /// </summary>
        public async Task METHOD_CLOCK_SHIFT_TIME()
        {
            switch(_device)
            {
                case DlmsDeviceComm device:
                    await device.METHOD_CLOCK_SHIFT_TIME();
                    break;
                case SmpmDevice device:
                    await device.METHOD_CLOCK_SHIFT_TIME();
                    break;
                case SmpmNeroDevice device:
                    await device.METHOD_CLOCK_SHIFT_TIME();
                    break;
                default: throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Only the DLMS driver also receives the command name "FUNC_SET_TIME"; the SMP-M and SMP-M
        /// Nero drivers get the time alone. The DateTime is forwarded as given, with no change to
        /// its Kind.
        /// </summary>
        public async Task FUNC_SET_TIME(DateTime FUNC_SET_TIME_ARG_TIME)
        {
            switch(_device)
            {
                case DlmsDeviceComm device:
                    await device.FuncSetTime("FUNC_SET_TIME", FUNC_SET_TIME_ARG_TIME);
                    break;
                case SmpmDevice device:
                    await device.FuncSetTime(FUNC_SET_TIME_ARG_TIME);
                    break;
                case SmpmNeroDevice device:
                    await device.FuncSetTime(FUNC_SET_TIME_ARG_TIME);
                    break;
                default: throw new NotImplementedException();
            }
        }

        /// <summary>
        /// The three branches are identical apart from the driver type. Each passes the literal
        /// "FUNC_RELAY_TURN_OFF" along with the relay type, and FUNC_RELAY_TURN_ON below differs
        /// only in that literal.
        /// </summary>
        public async Task FUNC_RELAY_TURN_OFF(string FUNC_RELAY_TURN_OFF_relayType)
        {
            switch(_device)
            {
                case DlmsDeviceComm device:
                    await device.FuncRelay("FUNC_RELAY_TURN_OFF", FUNC_RELAY_TURN_OFF_relayType);
                    break;
                case SmpmDevice device:
                    await device.FuncRelay("FUNC_RELAY_TURN_OFF", FUNC_RELAY_TURN_OFF_relayType);
                    break;
                case SmpmNeroDevice device:
                    await device.FuncRelay("FUNC_RELAY_TURN_OFF", FUNC_RELAY_TURN_OFF_relayType);
                    break;
                default: throw new NotImplementedException();
            }
        }

        public async Task FUNC_RELAY_TURN_ON(string FUNC_RELAY_TURN_ON_relayType)
        {
            switch(_device)
            {
                case DlmsDeviceComm device:
                    await device.FuncRelay("FUNC_RELAY_TURN_ON", FUNC_RELAY_TURN_ON_relayType);
                    break;
                case SmpmDevice device:
                    await device.FuncRelay("FUNC_RELAY_TURN_ON", FUNC_RELAY_TURN_ON_relayType);
                    break;
                case SmpmNeroDevice device:
                    await device.FuncRelay("FUNC_RELAY_TURN_ON", FUNC_RELAY_TURN_ON_relayType);
                    break;
                default: throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Closing and opening contacts exist only on the DLMS driver. With an SMP-M or SMP-M Nero
        /// driver, the returned task faults with NotImplementedException.
        /// </summary>
        public async Task FUNC_RELAY_CLOSE_CONTACTS(string relayType)
        {
            switch(_device)
            {
                case DlmsDeviceComm device:
                    await device.FuncRelay("FUNC_RELAY_CLOSE_CONTACTS", relayType);
                    break;
                default: throw new NotImplementedException();
            }
        }

        public async Task FUNC_RELAY_OPEN_CONTACTS(string relayType)
        {
            switch(_device)
            {
                case DlmsDeviceComm device:
                    await device.FuncRelay("FUNC_RELAY_OPEN_CONTACTS", relayType);
                    break;
                default: throw new NotImplementedException();
            }
        }

        public async Task<bool> FUNC_SET_TARIFF_SCHEDULE(TariffsScheduleDTO FUNC_SET_TARIFF_SCHEDULE_calendar)
        {
            switch (_device)
            {
                case DlmsDeviceComm device:
                    FUNC_SET_TARIFF_SCHEDULE_calendar.ValidateTariffs(_supportedTariffs, this);
                    return await device.FUNC_SET_TARIFF_SCHEDULE(FUNC_SET_TARIFF_SCHEDULE_calendar);
                default: 
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Activation is a separate call from FUNC_SET_TARIFF_SCHEDULE, and this wrapper does not
        /// check that a schedule was written first. The DLMS driver's bool is returned unchanged.
        /// </summary>
        public async Task<bool> FUNC_ACTIVATE_TARIFF_SCHEDULE()
        {
            switch (_device)
            {
                case DlmsDeviceComm device:
                    return await device.FUNC_ACTIVATE_TARIFF_SCHEDULE();
                default: 
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Like the tariff calls, this is DLMS-only and hands back the driver's success flag as it
        /// is.
        /// </summary>
        public async Task<bool> FUNC_SET_SPECIAL_DAYS_TABLE(SpecialDaysDTO FUNC_SET_SPECIAL_DAYS_TABLE_days)
        {
            switch (_device)
            {
                case DlmsDeviceComm device:
                    return await device.FUNC_SET_SPECIAL_DAYS_TABLE(FUNC_SET_SPECIAL_DAYS_TABLE_days);
                default: 
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// The limiter DTO, like the threshold DTO below, passes through with no checks at this
        /// layer.
        /// </summary>
        public async Task<bool> FUNC_SET_LIMITERS(LimiterDTO limiters)
        {
            switch (_device)
            {
                case DlmsDeviceComm device:
                    return await device.FUNC_SET_LIMITERS(limiters);
                default: 
                    throw new NotImplementedException();
            };
        }

        public async Task<bool> FUNC_SET_THRESHOLDS(ThresholdsDTO thresholds)
        {
            switch (_device)
            {
                case DlmsDeviceComm device:
                    return await device.FUNC_SET_THRESHOLDS(thresholds);
                default: 
                    throw new NotImplementedException();
            };
        }
        
        /// <summary>
        /// Here the token is required rather than defaulted, and it goes straight to KeepAlive.
        /// </summary>
        public async Task<bool> FUNC_KEEP_ALIVE(CancellationToken ct)
        {
            switch (_device)
            {
                case DlmsDeviceComm device:
                    return await device.KeepAlive(ct);
                default:
                    throw new NotImplementedException();
            };
        }

        /// <summary>
        /// Like FUNC_KEEP_ALIVE, FUNC_CHECK_PORT and FUNC_CHECK_RELAY, this maps to a DLMS method
        /// with a different name, so searching the driver for the command name will not find it.
        /// </summary>
        public async Task<string[]> FUNC_GET_AVAILABLE_PORTS(CancellationToken ct)
        {
            switch (_device)
            {
                case DlmsDeviceComm device:
                    return await device.GetAvailablePorts(ct);
                default:
                    throw new NotImplementedException();
            };
        }

        public async Task<bool> FUNC_CHECK_PORT(string port, CancellationToken ct)
        {
            switch (_device)
            {
                case DlmsDeviceComm device:
                    return await device.CheckPort(port, ct);
                default:
                    throw new NotImplementedException();
            };
        }

        /// <summary>
        /// The DTO is forwarded whole together with the token; the wrapper does not look inside it.
        /// </summary>
        public async Task<bool> FUNC_VIOLATION_COUNTERS_RESET(ViolationCountersDTO counterSymbols, CancellationToken ct)
        {
            switch (_device)
            {
                case DlmsDeviceComm device:
                    return await device.FUNC_VIOLATION_COUNTERS_RESET(counterSymbols, ct);
                default:
                    throw new NotImplementedException();
            };
        }

        /// <summary>
        /// All commands from here to the end of the region are DLMS-only and return the driver's
        /// bool. Most take an optional token that defaults to none.
        /// </summary>
        public async Task<bool> FUNC_CURRENT_CAPTURE(CancellationToken ct = default)
        {
            switch (_device)
            {
                case DlmsDeviceComm device:
                    return await device.FUNC_CURRENT_CAPTURE(ct);
                default:
                    throw new NotImplementedException();
            };
        }

        public async Task<bool> FUNC_CRIMP_ELECTRONIC_SEALS(CancellationToken ct = default)
        {
            switch (_device)
            {
                case DlmsDeviceComm device:
                    return await device.FUNC_CRIMP_ELECTRONIC_SEALS(ct);
                default:
                    throw new NotImplementedException();
            };
        }

        public async Task<bool> FUNC_CLEARING_MAGNETIC_FIELD(CancellationToken ct = default)
        {
            switch (_device)
            {
                case DlmsDeviceComm device:
                    return await device.FUNC_CLEARING_MAGNETIC_FIELD(ct);
                default:
                    throw new NotImplementedException();
            };
        }

        /// <summary>
        /// The messages DTO is forwarded untouched, along with the optional token.
        /// </summary>
        public async Task<bool> FUNC_RESET_INITIATIVE_OTPUT_MESSAGES(InitiativeOutputMessagesDTO messages, CancellationToken ct = default)
        {
            switch (_device)
            {
                case DlmsDeviceComm device:
                    return await device.FUNC_RESET_INITIATIVE_OTPUT_MESSAGES(messages, ct);
                default:
                    throw new NotImplementedException();
            };
        }

        /// <summary>
        /// Unlike its neighbours, this command has no default for the token, so callers must pass
        /// one explicitly. The relay arrives as a string and goes to CheckRelay.
        /// </summary>
        public async Task<bool> FUNC_CHECK_RELAY(string relay, CancellationToken ct)
        {
            switch (_device)
            {
                case DlmsDeviceComm device:
                    return await device.CheckRelay(relay, ct);
                default:
                    throw new NotImplementedException();
            };
        }

        public async Task<bool> FUNC_DELAYED_CRIMP_ELECTRONIC_SEALS(CancellationToken ct = default)
        {
            switch (_device)
            {
                case DlmsDeviceComm device:
                    return await device.FUNC_DELAYED_CRIMP_ELECTRONIC_SEALS(ct);
                default:
                    throw new NotImplementedException();
            };
        }

        public async Task<bool> FUNC_RESET_SAVINGS_BLOCK(CancellationToken ct = default)
        {
            switch (_device)
            {
                case DlmsDeviceComm device:
                    return await device.FUNC_RESET_SAVINGS_BLOCK(ct);
                default:
                    throw new NotImplementedException();
            };
        }

        /// <summary>
        /// This takes the RelayType enum, whereas the relay commands above take the relay type as a
        /// string.
        /// </summary>
        public async Task<bool> FUNC_RESET_ARBITRATOR(RelayType relay, CancellationToken ct = default)
        {
            switch (_device)
            {
                case DlmsDeviceComm device:
                    return await device.FUNC_RESET_ARBITRATOR(relay, ct);
                default:
                    throw new NotImplementedException();
            };
        }

        public async Task<bool> FUNC_REGISTER_MONITOR_EVENTS_RESET(CancellationToken ct = default)
        {
            switch (_device)
            {
                case DlmsDeviceComm device:
                    return await device.FUNC_REGISTER_MONITOR_EVENTS_RESET(ct);
                default:
                    throw new NotImplementedException();
            };
        }

        /// <summary>
        /// The command name is forwarded to the DLMS method of the same name, with the optional
        /// token.
        /// </summary>
        public async Task<bool> FUNC_TILT_SENSOR_ANGEL_LIMIT_RESET(CancellationToken ct = default)
        {
            switch (_device)
            {
                case DlmsDeviceComm device:
                    return await device.FUNC_TILT_SENSOR_ANGEL_LIMIT_RESET(ct);
                default:
                    throw new NotImplementedException();
            };
        }

        #endregion

        #region IUpgradable

        /// <summary>
        /// Although this method receives a configuration and both stores, it dispatches on the
        /// _device that Init built, so Init must have run first. Otherwise null reaches default,
        /// and because the method is not async, NotImplementedException is thrown at once instead
        /// of being returned in a faulted task.
        /// </summary>
        public override Task<string?> TryDetectMap(DeviceConfiguration deviceConfiguration, LibraryStoreBase<IProtocolLibrary> protocols, LibraryStoreBase<IChannelLibrary> channels, CancellationToken cancellationToken = default)
        {
            switch (_device)
            {
                case DlmsDeviceComm device:
                    // The call dispatches to the inner driver's TryDetectMap, so
                    // map detection runs with the inner driver's own logic rather than coming back
                    // into this override. Only DLMS and SMP-M inner drivers take part. SMP-M Nero
                    // falls to the default branch and throws.
                    return device.TryDetectMap(deviceConfiguration, protocols, channels, cancellationToken);
                case SmpmDevice device:
                    return device.TryDetectMap(deviceConfiguration, protocols, channels, cancellationToken);
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Version comparison is left entirely to the DLMS driver; this wrapper has no version
        /// format of its own.
        /// </summary>
        public bool IsEqualVersion(string left, string right)
        {
            switch (_device)
            {
                case DlmsDeviceComm device:
                    return device.IsEqualVersion(left, right);
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Like the other upgrade members, this returns the driver's task directly and is not
        /// async. The default branch therefore throws to the caller immediately, unlike the async
        /// FUNC_ commands, whose failures are carried in the task.
        /// </summary>
        public Task<ErrorType> CheckVersion(string deviceVersion, FirmwareContainer firmwareContainer, CancellationToken cancellationToken = default)
        {
            switch (_device)
            {
                case DlmsDeviceComm device:
                    return device.CheckVersion(deviceVersion, firmwareContainer, cancellationToken);
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// The IUpgradable names map to DLMS methods with an ImageTransfer prefix: ClearDevice to
        /// ImageTransferClearDevice, Initialization to ImageTransferInitialization, SendBlock to
        /// ImageTransferSendBlock and Apply to ImageTransferApply. ReadNotTransferredBlocks and
        /// CheckVersion keep their names.
        /// </summary>
        public Task ClearDevice(string deviceVersion, CancellationToken cancellationToken = default)
        {
            switch (_device)
            {
                case DlmsDeviceComm device:
                    return device.ImageTransferClearDevice(deviceVersion, cancellationToken);
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// The block size and firmware container pass through unchanged, and the uint from the
        /// driver is returned as it is.
        /// </summary>
        public Task<uint> Initialization(uint blockSize, FirmwareContainer firmwareContainer, CancellationToken cancellationToken = default)
        {
            switch (_device)
            {
                case DlmsDeviceComm device:
                    return device.ImageTransferInitialization(blockSize, firmwareContainer, cancellationToken);
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// blockCount arrives as a long, while the block numbers in the returned set and in
        /// SendBlock are uint. No range check is made at this layer.
        /// </summary>
        public Task<ISet<uint>> ReadNotTransferredBlocks(long blockCount, CancellationToken cancellationToken = default)
        {
            switch (_device)
            {
                case DlmsDeviceComm device:
                    return device.ReadNotTransferredBlocks(blockCount, cancellationToken);
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Each call sends one numbered block. The wrapper keeps no record of which blocks have
        /// already been sent.
        /// </summary>
        public Task<uint> SendBlock(uint blockNum, uint blockSize, FirmwareContainer firmwareContainer, CancellationToken cancellationToken = default)
        {
            switch (_device)
            {
                case DlmsDeviceComm device:
                    return device.ImageTransferSendBlock(blockNum, blockSize, firmwareContainer, cancellationToken);
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// The driver's bool from ImageTransferApply is returned as it is, and the token is
        /// forwarded unchanged.
        /// </summary>
        public Task<bool> Apply(CancellationToken token = default)
        {
            switch (_device)
            {
                case DlmsDeviceComm device:
                    return device.ImageTransferApply(token);
                default:
                    throw new NotImplementedException();
            }
        }

        #endregion

    }
}
