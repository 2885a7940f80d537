/*
 * Wraps a protocol-specific meter driver behind the generic Device and IUpgradable contracts. Init
 * picks the inner driver from the configured protocol symbol and stores it in _device, and most
 * later calls are forwarded to that driver. The session, read and write overrides first check that
 * _device is set. The FUNC_ and METHOD_ commands and the upgrade steps instead check that _device
 * is a DlmsDeviceComm and throw NotImplementedException otherwise. The constructor publishes the
 * command methods in Exports by reflection, so a command's method name is the key callers use to
 * find it, and Init has to run before any forwarded call can succeed.
 */
using System;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Model;
using System.Collections.Generic;
using Oblatia.Hes.Exchanger.Core.Upgrade;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore;
using Oblatia.Cloud.Primitives.Flasher;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Cloud.Primitives.Exchange.TariffSchedule;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.Cloud.Primitives.Exchange.LimitersAndThresholds;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Extensions;
using Oblatia.Cloud.Primitives.Exchange.Commands;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Drivers.CE308.Properties;


namespace Oblatia.Hes.Exchanger.Drivers.CE308
{
    public class DlmsDevice : Device, IUpgradable
    {
        /// <summary>
        /// Shared with the library through DlmsDeviceLib, so error messages here come out in the
        /// same culture the driver is created with in Init.
        /// </summary>
        internal static readonly StringLocalizer StringLocalizer = DlmsDeviceLib.StringLocalizer;

        /// <summary>
        /// Passed to the tariff schedule validation in FUNC_SET_TARIFF_SCHEDULE together with this
        /// device.
        /// </summary>
        private readonly IEnumerable<Tariff> _supportedTariffs;
        /// <summary>
        /// Stays null until Init assigns a driver, and each forwarding member tests it before use.
        /// </summary>
        private Device? _device = null;

        /// <summary>
        /// Only public instance methods declared on DlmsDevice itself are scanned, so inherited
        /// members never enter Exports. ToDictionary keys by method name and throws on a duplicate
        /// key, so adding an overload of any FUNC_ or METHOD_ method would make construction fail.
        /// Each delegate is bound to this instance, so a call through Exports reaches whatever
        /// _device Init sets later.
        /// </summary>
        public DlmsDevice(Runtime runtime) : base(runtime)
        {
            // The commands the pages invoke by name are the FUNC_ and METHOD_ members below.
            Exports = GetType().GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)
                .Where(x => x.Name.StartsWith("FUNC_") || x.Name.StartsWith("METHOD_"))
                .ToDictionary(x => x.Name, x => ExportUtils.CreateDelegate(x, this));
        }

        public override async Task Init(DeviceConfiguration deviceConfiguration, LibraryStoreBase<IProtocolLibrary> protocols, LibraryStoreBase<IChannelLibrary> channels)
        {
            // The protocol library is looked up in the store by the configuration's
            // ProtocolSymbol, and its Symbol decides which driver is built.
            var protocol = protocols[deviceConfiguration.ProtocolSymbol];
            DlmsDeviceComm device;
            switch (protocol.Symbol)
            {
                case "PROTO_DLMS":
                    // The driver gets the shared runtime and the localizer's current culture.
                    device = new DlmsDeviceComm(_runtime, StringLocalizer.CurrentCulture);
                    break;
                // Any symbol other than PROTO_DLMS throws here, with the localized message
                // formatted with that symbol, before _device is touched. A failed Init therefore
                // leaves any earlier driver in place.
                default:
                    throw new NotImplementedException(string.Format(StringLocalizer[Resources.MesProtocolNotSupported], protocol.Symbol));
            }
            // _device is assigned before the inner Init is awaited, so it stays set even if that
            // Init throws, and the null guards below then let calls through.
            _device = device;
            await _device.Init(deviceConfiguration, protocols, channels);
        }

        /// <summary>
        /// Like the other overrides that follow, this throws when Init has not set _device, and
        /// otherwise awaits the inner driver and returns its result unchanged. For example, false
        /// from the driver's StartSession comes back as false.
        /// </summary>
        public override async Task<bool> StartSession(CancellationToken cancellationToken = default)
        {
            if (_device == null)
                throw new ArgumentNullException(StringLocalizer[Resources.MesDeviceNotInitialize]);

            return await _device.StartSession(cancellationToken);
        }

        public override async Task<bool> RestartSession(CancellationToken cancellationToken = default)
        {
            if (_device == null)
                throw new ArgumentNullException(StringLocalizer[Resources.MesDeviceNotInitialize]);

            return await _device.RestartSession(cancellationToken);
        }

        public override async Task<bool> StartSessionBasic(CancellationToken cancellationToken = default)
        {
            if (_device == null)
                throw new ArgumentNullException(StringLocalizer[Resources.MesDeviceNotInitialize]);

            return await _device.StartSessionBasic(cancellationToken);
        }

        public override async Task CompleteSession()
        {
            if (_device == null)
                throw new ArgumentNullException(StringLocalizer[Resources.MesDeviceNotInitialize]);

            await _device.CompleteSession();
        }

        public override async Task<bool> CompleteSessionBasic(CancellationToken cancellationToken)
        {
            if (_device == null)
                throw new ArgumentNullException(StringLocalizer[Resources.MesDeviceNotInitialize]);

            return await _device.CompleteSessionBasic(cancellationToken);
        }

        /// <summary>
        /// eventType is passed through as given, so the inner driver decides which events it
        /// selects and how an unknown type is treated.
        /// </summary>
        public override async Task<TimestampSequence<Event>> ReadEvents(string eventType, CancellationToken cancellationToken = default)
        {
            if (_device == null)
                throw new ArgumentNullException(StringLocalizer[Resources.MesDeviceNotInitialize]);

            return await _device.ReadEvents(eventType, cancellationToken);
        }

        public override async Task<TimestampSequence<Event>> ReadEvents(string eventType, int index = 0, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The window is forwarded as given, with no check here on the order of dtStart and dtEnd.
        /// </summary>
        public override async Task<TimestampSequence<Event>> ReadEvents(string eventType, DateTime dtStart, DateTime dtEnd, CancellationToken cancellationToken = default)
        {
            if (_device == null)
                throw new ArgumentNullException(StringLocalizer[Resources.MesDeviceNotInitialize]);

            return await _device.ReadEvents(eventType, dtStart, dtEnd, cancellationToken);
        }

        public override Task<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>[]> ReadMeasurements(
            IEnumerable<MeasurementDescriptor> measurementDescriptor,
            CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Reads one descriptor with no time window, and the driver decides what range that covers.
        /// </summary>
        public override async Task<TimestampSequence<Measurement>> ReadMeasurement(
            MeasurementDescriptor measurementDescriptor,
            CancellationToken cancellationToken = default)
        {
            if (_device == null)
                throw new ArgumentNullException(StringLocalizer[Resources.MesDeviceNotInitialize]);

            return await _device.ReadMeasurement(measurementDescriptor, cancellationToken);
        }

        public override async Task<TimestampSequence<Measurement>> ReadMeasurements(MeasurementDescriptor measurementDescriptor,
            int index = 0,
            CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        public override async Task<TimestampSequence<Measurement>> ReadMeasurements(
            MeasurementDescriptor measurementDescriptor,
            DateTime dtStart,
            DateTime dtEnd,
            CancellationToken cancellationToken = default)
        {
            if (_device == null)
                throw new ArgumentNullException(StringLocalizer[Resources.MesDeviceNotInitialize]);

            return await _device.ReadMeasurements(measurementDescriptor, dtStart, dtEnd, cancellationToken);
        }

        /// <summary>
        /// The descriptor–sequence pairs come back exactly as the inner driver builds them, so
        /// their count and order are whatever it returns.
        /// </summary>
        public override async Task<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>[]> ReadMeasurements(
            IEnumerable<MeasurementDescriptor> measurementDescriptor,
            DateTime dtStart, DateTime dtEnd,
            CancellationToken cancellationToken = default)
        {
            if (_device == null)
                throw new ArgumentNullException(StringLocalizer[Resources.MesDeviceNotInitialize]);

            return await _device.ReadMeasurements(measurementDescriptor, dtStart, dtEnd, cancellationToken);
        }


        /// <summary>
        /// States are addressed by name and returned as strings. Any parsing or formatting happens
        /// inside the driver.
        /// </summary>
        public override async Task<string> ReadState(string stateName, CancellationToken cancellationToken = default)
        {
            if (_device == null)
                throw new ArgumentNullException(StringLocalizer[Resources.MesDeviceNotInitialize]);

            return await _device.ReadState(stateName, cancellationToken);
        }

        /// <summary>
        /// Several names go to the driver in one call, and the name–value pairs it returns are
        /// passed back as they are.
        /// </summary>
        public override async Task<IEnumerable<KeyValuePair<string, string>>> ReadStates(IEnumerable<string> stateNames, CancellationToken cancellationToken = default)
        {
            if (_device == null)
                throw new ArgumentNullException(StringLocalizer[Resources.MesDeviceNotInitialize]);

            return await _device.ReadStates(stateNames, cancellationToken);
        }

        /// <summary>
        /// value is an object and goes through unconverted, so the driver has to accept whatever
        /// type the caller supplies.
        /// </summary>
        public override async Task<bool> WriteState(string name, object value, CancellationToken cancellationToken = default)
        {
            if (_device == null)
                throw new ArgumentNullException(StringLocalizer[Resources.MesDeviceNotInitialize]);

            return await _device.WriteState(name, value, cancellationToken);
        }
        public override Task WriteState(IEnumerable<(string name, string value)> states, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// A null _device fails the type test, so before Init this command throws
        /// NotImplementedException rather than the not-initialized error the overrides raise.
        /// Because the method is async, that exception lands in the returned task.
        /// </summary>
        public async Task METHOD_CLOCK_SHIFT_TIME()
        {
            if (_device is DlmsDeviceComm dlmsDevice)
            {
                await dlmsDevice.METHOD_CLOCK_SHIFT_TIME();
                return;
            }

            throw new NotImplementedException();
        }

        /// <summary>
        /// nameof passes the literal command name, so the driver receives the string FUNC_SET_TIME
        /// along with the time. Renaming this method changes both that string and its Exports key.
        /// </summary>
        public async Task FUNC_SET_TIME(DateTime FUNC_SET_TIME_ARG_TIME)
        {
            if (_device is DlmsDeviceComm dlmsDevice)
            {
                await dlmsDevice.FuncSetTime(nameof(FUNC_SET_TIME), FUNC_SET_TIME_ARG_TIME);
                return;
            }

            throw new NotImplementedException();
        }

        /// <summary>
        /// The four relay commands share FuncRelay and differ only in the command name passed
        /// first. Any difference in what they do is therefore decided inside FuncRelay from that
        /// name, while relayType is passed on untouched.
        /// </summary>
        public async Task FUNC_RELAY_TURN_OFF(string FUNC_RELAY_TURN_OFF_relayType)
        {
            if (_device is DlmsDeviceComm dlmsDevice)
            {
                await dlmsDevice.FuncRelay(nameof(FUNC_RELAY_TURN_OFF), FUNC_RELAY_TURN_OFF_relayType);
                return;
            }

            throw new NotImplementedException();
        }

        public async Task FUNC_RELAY_TURN_ON(string FUNC_RELAY_TURN_ON_relayType)
        {
            if (_device is DlmsDeviceComm dlmsDevice)
            {
                await dlmsDevice.FuncRelay(nameof(FUNC_RELAY_TURN_ON), FUNC_RELAY_TURN_ON_relayType);
                return;
            }

            throw new NotImplementedException();
        }

        public async Task FUNC_RELAY_CLOSE_CONTACTS(string relayType)
        {
            if (_device is DlmsDeviceComm dlmsDevice)
            {
                await dlmsDevice.FuncRelay(nameof(FUNC_RELAY_CLOSE_CONTACTS), relayType);
                return;
            }
            throw new NotImplementedException();
        }

        public async Task FUNC_RELAY_OPEN_CONTACTS(string relayType)
        {
            if (_device is DlmsDeviceComm dlmsDevice)
            {
                await dlmsDevice.FuncRelay(nameof(FUNC_RELAY_OPEN_CONTACTS), relayType);
                return;
            }
            throw new NotImplementedException();
        }

        public async Task<bool> FUNC_SET_TARIFF_SCHEDULE(TariffsScheduleDTO FUNC_SET_TARIFF_SCHEDULE_calendar)
        {
            if (_device is DlmsDeviceComm device)
            {
                // Validation runs before the driver call, so if it throws the schedule is never
                // written.
                FUNC_SET_TARIFF_SCHEDULE_calendar.ValidateTariffs(_supportedTariffs, this);
                // The bool the driver returns is the command's result.
                return await device.FUNC_SET_TARIFF_SCHEDULE(FUNC_SET_TARIFF_SCHEDULE_calendar);
            }

            throw new NotImplementedException();
        }

        /// <summary>
        /// Takes no arguments and returns the driver's bool as is.
        /// </summary>
        public async Task<bool> FUNC_ACTIVATE_TARIFF_SCHEDULE()
        {
            if (_device is DlmsDeviceComm device)
                return await device.FUNC_ACTIVATE_TARIFF_SCHEDULE();

            throw new NotImplementedException();
        }

        /// <summary>
        /// The special days DTO goes to the driver without any checks in this class.
        /// </summary>
        public async Task<bool> FUNC_SET_SPECIAL_DAYS_TABLE(SpecialDaysDTO FUNC_SET_SPECIAL_DAYS_TABLE_days)
        {
            if (_device is DlmsDeviceComm device)
                return await device.FUNC_SET_SPECIAL_DAYS_TABLE(FUNC_SET_SPECIAL_DAYS_TABLE_days);

            throw new NotImplementedException();
        }

        /// <summary>
        /// Limiters and thresholds are two separate commands, each forwarding its own DTO.
        /// </summary>
        public async Task<bool> FUNC_SET_LIMITERS(LimiterDTO limiters)
        {
            if (_device is DlmsDeviceComm device)
                return await device.FUNC_SET_LIMITERS(limiters);

            throw new NotImplementedException();
        }

        public async Task<bool> FUNC_SET_THRESHOLDS(ThresholdsDTO thresholds)
        {
            if (_device is DlmsDeviceComm device)
                return await device.FUNC_SET_THRESHOLDS(thresholds);

            throw new NotImplementedException();
        }

        /// <summary>
        /// The keep-alive, port and relay-check commands forward to driver methods named without
        /// the FUNC_ prefix, and pass the token along so the caller can cancel the exchange.
        /// </summary>
        public async Task<bool> FUNC_KEEP_ALIVE(CancellationToken ct)
        {
            if (_device is DlmsDeviceComm device)
                return await device.KeepAlive(ct);

            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns the driver's array of port names directly.
        /// </summary>
        public async Task<string[]> FUNC_GET_AVAILABLE_PORTS(CancellationToken ct)
        {
            if (_device is DlmsDeviceComm device)
                return await device.GetAvailablePorts(ct);

            throw new NotImplementedException();
        }

        /// <summary>
        /// The port name is checked by the driver, and its bool result is returned.
        /// </summary>
        public async Task<bool> FUNC_CHECK_PORT(string port, CancellationToken ct)
        {
            if (_device is DlmsDeviceComm device)
                return await device.CheckPort(port, ct);

            throw new NotImplementedException();
        }

        public async Task<bool> FUNC_CHECK_RELAY(string relay, CancellationToken ct)
        {
            if (_device is DlmsDeviceComm device)
                return await device.CheckRelay(relay, ct);

            throw new NotImplementedException();
        }

        /// <summary>
        /// counterSymbols is forwarded without checks here, so the driver decides which counters it
        /// resets.
        /// </summary>
        public async Task<bool> FUNC_VIOLATION_COUNTERS_RESET(ViolationCountersDTO counterSymbols, CancellationToken ct)
        {
            if (_device is DlmsDeviceComm device)
                return await device.FUNC_VIOLATION_COUNTERS_RESET(counterSymbols, ct);

            throw new NotImplementedException();
        }

        /// <summary>
        /// This and the seal, magnetic field, savings block, monitor event and tilt sensor commands
        /// below take only a token and return the driver's bool.
        /// </summary>
        public async Task<bool> FUNC_CURRENT_CAPTURE(CancellationToken ct = default)
        {
            if (_device is DlmsDeviceComm device)
                return await device.FUNC_CURRENT_CAPTURE(ct);

            throw new NotImplementedException();
        }

        public async Task<bool> FUNC_CRIMP_ELECTRONIC_SEALS(CancellationToken ct = default)
        {
            if (_device is DlmsDeviceComm device)
                return await device.FUNC_CRIMP_ELECTRONIC_SEALS(ct);

            throw new NotImplementedException();
        }

        public async Task<bool> FUNC_DELAYED_CRIMP_ELECTRONIC_SEALS(CancellationToken ct = default)
        {
            if (_device is DlmsDeviceComm device)
                return await device.FUNC_DELAYED_CRIMP_ELECTRONIC_SEALS(ct);

            throw new NotImplementedException();
        }

        public async Task<bool> FUNC_CLEARING_MAGNETIC_FIELD(CancellationToken ct = default)
        {
            if (_device is DlmsDeviceComm device)
                return await device.FUNC_CLEARING_MAGNETIC_FIELD(ct);

            throw new NotImplementedException();
        }

        /// <summary>
        /// The messages DTO goes straight to the driver method of the same name.
        /// </summary>
        public async Task<bool> FUNC_RESET_INITIATIVE_OTPUT_MESSAGES(InitiativeOutputMessagesDTO messages, CancellationToken ct = default)
        {
            if (_device is DlmsDeviceComm device)
                return await device.FUNC_RESET_INITIATIVE_OTPUT_MESSAGES(messages, ct);

            throw new NotImplementedException();
        }

        public async Task<bool> FUNC_RESET_SAVINGS_BLOCK(CancellationToken ct = default)
        {
            if (_device is DlmsDeviceComm device)
                return await device.FUNC_RESET_SAVINGS_BLOCK(ct);

            throw new NotImplementedException();
        }

        /// <summary>
        /// The relay is typed as RelayType here, unlike the string relayType taken by the
        /// FUNC_RELAY_ commands.
        /// </summary>
        public async Task<bool> FUNC_RESET_ARBITRATOR(RelayType relay, CancellationToken ct = default)
        {
            if (_device is DlmsDeviceComm device)
                return await device.FUNC_RESET_ARBITRATOR(relay, ct);

            throw new NotImplementedException();
        }

        public async Task<bool> FUNC_REGISTER_MONITOR_EVENTS_RESET(CancellationToken ct = default)
        {
            if (_device is DlmsDeviceComm device)
                return await device.FUNC_REGISTER_MONITOR_EVENTS_RESET(ct);

            throw new NotImplementedException();
        }

        public async Task<bool> FUNC_TILT_SENSOR_ANGEL_LIMIT_RESET(CancellationToken ct = default)
        {
            if (_device is DlmsDeviceComm device)
                return await device.FUNC_TILT_SENSOR_ANGEL_LIMIT_RESET(ct);

            throw new NotImplementedException();
        }

        /// <summary>
        /// This method is not async, so when no DlmsDeviceComm is present the
        /// NotImplementedException is thrown at the call itself rather than inside a returned task.
        /// Otherwise the driver's own task is returned without being awaited.
        /// </summary>
        public override Task<string> TryDetectMap(
            DeviceConfiguration deviceConfiguration,
            LibraryStoreBase<IProtocolLibrary> protocols,
            LibraryStoreBase<IChannelLibrary> channels,
            CancellationToken cancellationToken = default)
        {
            if (_device is DlmsDeviceComm)
                return _device.TryDetectMap(deviceConfiguration, protocols, channels, cancellationToken);
            throw new NotImplementedException();
        }

        /// <summary>
        /// Synchronous, so the comparison result comes straight from the driver and no task is
        /// involved.
        /// </summary>
        public bool IsEqualVersion(string left, string right)
        {
            if (_device is DlmsDeviceComm dlmsDevice)
                return dlmsDevice.IsEqualVersion(left, right);
            throw new NotImplementedException();
        }

        /// <summary>
        /// The upgrade members below return tasks directly without async, so a missing driver
        /// throws immediately at the call. Each maps to a differently named driver step, for
        /// example ClearDevice to ImageTransferClearDevice and SendBlock to ImageTransferSendBlock.
        /// </summary>
        public Task<ErrorType> CheckVersion(string deviceVersion, FirmwareContainer firmwareContainer, CancellationToken cancellationToken = default)
        {
            if (_device is DlmsDeviceComm dlmsDevice)
                return dlmsDevice.CheckVersion(deviceVersion, firmwareContainer, cancellationToken);
            throw new NotImplementedException();
        }

        public Task ClearDevice(string deviceVersion, CancellationToken cancellationToken = default)
        {
            if (_device is DlmsDeviceComm dlmsDevice)
                return dlmsDevice.ImageTransferClearDevice(deviceVersion, cancellationToken);
            throw new NotImplementedException();
        }

        /// <summary>
        /// blockSize and the firmware container are handed to the driver, and the uint it produces
        /// is returned unchanged.
        /// </summary>
        public Task<uint> Initialization(uint blockSize, FirmwareContainer firmwareContainer, CancellationToken cancellationToken = default)
        {
            if (_device is DlmsDeviceComm dlmsDevice)
                return dlmsDevice.ImageTransferInitialization(blockSize, firmwareContainer, cancellationToken);
            throw new NotImplementedException();
        }
        /// <summary>
        /// blockCount is a long here, and the driver's set of uint block numbers is returned as it
        /// is.
        /// </summary>
        public Task<ISet<uint>> ReadNotTransferredBlocks(long blockCount, CancellationToken cancellationToken = default)
        {
            if (_device is DlmsDeviceComm dlmsDevice)
                return dlmsDevice.ReadNotTransferredBlocks(blockCount, cancellationToken);
            throw new NotImplementedException();
        }

        /// <summary>
        /// blockNum, blockSize and the container all go to the driver, and its uint result is
        /// returned unchanged.
        /// </summary>
        public Task<uint> SendBlock(uint blockNum, uint blockSize, FirmwareContainer firmwareContainer, CancellationToken cancellationToken = default)
        {
            if (_device is DlmsDeviceComm dlmsDevice)
                return dlmsDevice.ImageTransferSendBlock(blockNum, blockSize, firmwareContainer, cancellationToken);
            throw new NotImplementedException();
        }

        /// <summary>
        /// The bool is the driver's ImageTransferApply result, and the token is forwarded so the
        /// apply step can be cancelled.
        /// </summary>
        public Task<bool> Apply(CancellationToken token = default)
        {
            if (_device is DlmsDeviceComm dlmsDevice)
                return dlmsDevice.ImageTransferApply(token);
            throw new NotImplementedException();
        }
    }
}
