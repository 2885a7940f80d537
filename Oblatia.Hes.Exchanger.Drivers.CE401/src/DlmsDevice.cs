/*
 * Wraps a protocol-specific device behind the Device base type and IUpgradable. Init looks up the
 * protocol library by the configuration's protocol symbol, builds the inner _device (only
 * "PROTO_DLMS" is accepted, giving a DlmsDeviceComm) and initializes it; the other members either
 * forward to that inner device or throw NotImplementedException. The session, read and write
 * overrides first check that Init has run, and otherwise throw ArgumentNullException with a
 * localized message. The command and upgrade members instead require the inner device to be a
 * DlmsDeviceComm, so before Init they throw NotImplementedException. Init must therefore finish
 * before any other call.
 */
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Model;
using Oblatia.Hes.Exchanger.Core.Upgrade;
using Oblatia.Hes.Exchanger.Drivers.CE401.Properties;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Extensions;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Cloud.Primitives.Exchange.Commands;
using Oblatia.Cloud.Primitives.Exchange.LimitersAndThresholds;
using Oblatia.Cloud.Primitives.Exchange.TariffSchedule;
using Oblatia.Cloud.Primitives.Flasher;

namespace Oblatia.Hes.Exchanger.Drivers.CE401;

/// <summary>
/// Holds no device logic of its own: every working member hands its call to the inner device
/// created by Init.
/// </summary>
public class DlmsDevice : Device, IUpgradable
{
    /// <summary>
    /// Shares the localizer with DlmsDeviceLib, so messages here and in the inner device created by
    /// Init use the same culture (its CurrentCulture is passed to DlmsDeviceComm).
    /// </summary>
    internal static readonly StringLocalizer StringLocalizer = DlmsDeviceLib.StringLocalizer;

    private readonly IEnumerable<Tariff> _supportedTariffs;
    /// <summary>
    /// Null until Init assigns it, and it is not reassigned afterwards; every forwarding member
    /// depends on it.
    /// </summary>
    private Device _device;

    /// <summary>
    /// Reflection over public instance methods declared on this class only, so inherited members
    /// and non-prefixed members such as IsEqualVersion are not exported. Each delegate is bound to
    /// this instance. ToDictionary throws on a duplicate key, so two public overloads sharing one
    /// FUNC_ or METHOD_ name would make the constructor fail.
    /// </summary>
    public DlmsDevice(Runtime runtime) : base(runtime)
    {
        // The commands the pages invoke by name are the FUNC_ and METHOD_ members below.
        Exports = GetType().GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)
            .Where(x => x.Name.StartsWith("FUNC_") || x.Name.StartsWith("METHOD_"))
            .ToDictionary(x => x.Name, x => ExportUtils.CreateDelegate(x, this));
    }

    /// <summary>
    /// Picks and initializes the inner device; it must complete before the session, read, write or
    /// command members are used.
    /// </summary>
    public override async Task Init(
        DeviceConfiguration deviceConfiguration,
        LibraryStoreBase<IProtocolLibrary> protocols,
        LibraryStoreBase<IChannelLibrary> channels)
    {
        // Resolved through the store by the configuration's symbol; the switch then uses the
        // library's own Symbol, not the configuration string.
        IProtocolLibrary protocol = protocols[deviceConfiguration.ProtocolSymbol];
        // Any symbol other than "PROTO_DLMS" throws with a localized message naming that symbol,
        // and _device stays unassigned.
        _device = protocol.Symbol switch
        {
            "PROTO_DLMS" => new DlmsDeviceComm(_runtime, StringLocalizer.CurrentCulture),

            _ => throw new NotImplementedException(
                string.Format(
                    StringLocalizer[Resources.MesProtocolNotSupported],
                    protocol.Symbol))
        };
        // Forwards the same configuration and library stores so the inner device can open its own
        // protocol and channel.
        await _device.Init(deviceConfiguration, protocols, channels);
    }

    /// <summary>
    /// Like the other guarded overrides, this throws before any I/O when Init has not run, and
    /// otherwise returns the inner device's result unchanged.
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

    /// <summary>
    /// Same guard as the other session members; the inner call returns no value, so failures
    /// surface only as exceptions.
    /// </summary>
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
    /// Forwards without the Init check the other overrides make, and returns the inner task
    /// directly instead of awaiting it.
    /// </summary>
    public override Task<TimestampSequence<Event>> ReadEvents(string eventType,
        CancellationToken cancellationToken = default)
    {
        return _device.ReadEvents(eventType, cancellationToken);
    }

    /// <summary>
    /// Declared async, so the NotImplementedException is stored in the returned task and surfaces
    /// on await, not at the call itself.
    /// </summary>
    public override async Task<TimestampSequence<Event>> ReadEvents(string eventType, int index = 0,
        CancellationToken cancellationToken = default)
    {
        throw new NotImplementedException();
    }

    public override async Task<TimestampSequence<Event>> ReadEvents(string eventType, DateTime dtStart,
        DateTime dtEnd, CancellationToken cancellationToken = default)
    {
        if (_device == null)
            throw new ArgumentNullException(StringLocalizer[Resources.MesDeviceNotInitialize]);

        return await _device.ReadEvents(eventType, dtStart, dtEnd, cancellationToken);
    }

    /// <summary>
    /// Not async, so this overload throws as soon as it is called, unlike the async stubs that
    /// fault their task.
    /// </summary>
    public override Task<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>[]> ReadMeasurements(
        IEnumerable<MeasurementDescriptor> measurementDescriptor, CancellationToken cancellationToken = default)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Reads one descriptor with no time range; the inner device decides what range or snapshot
    /// that means.
    /// </summary>
    public override async Task<TimestampSequence<Measurement>> ReadMeasurement(
        MeasurementDescriptor measurementDescriptor, CancellationToken cancellationToken = default)
    {
        if (_device == null)
            throw new ArgumentNullException(StringLocalizer[Resources.MesDeviceNotInitialize]);

        return await _device.ReadMeasurement(measurementDescriptor, cancellationToken);
    }

    public override async Task<TimestampSequence<Measurement>> ReadMeasurements(
        MeasurementDescriptor measurementDescriptor, int index = 0, CancellationToken cancellationToken = default)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Ranged read for one descriptor; dtStart and dtEnd pass through unchecked, so their order is
    /// left to the inner device.
    /// </summary>
    public override async Task<TimestampSequence<Measurement>> ReadMeasurements(
        MeasurementDescriptor measurementDescriptor, DateTime dtStart, DateTime dtEnd,
        CancellationToken cancellationToken = default)
    {
        if (_device == null)
            throw new ArgumentNullException(StringLocalizer[Resources.MesDeviceNotInitialize]);

        return await _device.ReadMeasurements(measurementDescriptor, dtStart, dtEnd, cancellationToken);
    }

    /// <summary>
    /// Batch ranged read: one pair per descriptor is expected back from the inner device, which
    /// builds the array.
    /// </summary>
    public override async Task<KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>[]>
        ReadMeasurements(
            IEnumerable<MeasurementDescriptor> measurementDescriptor, DateTime dtStart, DateTime dtEnd,
            CancellationToken cancellationToken = default)
    {
        if (_device == null)
            throw new ArgumentNullException(StringLocalizer[Resources.MesDeviceNotInitialize]);

        return await _device.ReadMeasurements(measurementDescriptor, dtStart, dtEnd, cancellationToken);
    }

    /// <summary>
    /// Returns the state as a string; MEASURING_MODULES_REGISTRATION below parses such strings into
    /// numbers.
    /// </summary>
    public override async Task<string> ReadState(string stateName, CancellationToken cancellationToken = default)
    {
        if (_device == null)
            throw new ArgumentNullException(StringLocalizer[Resources.MesDeviceNotInitialize]);

        return await _device.ReadState(stateName, cancellationToken);
    }

    public override async Task<IEnumerable<KeyValuePair<string, string>>> ReadStates(IEnumerable<string> stateNames,
        CancellationToken cancellationToken = default)
    {
        if (_device == null)
            throw new ArgumentNullException(StringLocalizer[Resources.MesDeviceNotInitialize]);

        return await _device.ReadStates(stateNames, cancellationToken);
    }

    /// <summary>
    /// The value is untyped here; the registration command passes bytes through the inner device's
    /// WriteState directly.
    /// </summary>
    public override async Task<bool> WriteState(string name, object value, CancellationToken cancellationToken = default)
    {
        if (_device == null)
            throw new ArgumentNullException(StringLocalizer[Resources.MesDeviceNotInitialize]);

        return await _device.WriteState(name, value, cancellationToken);
    }

    /// <summary>
    /// Not async, so the batch overload throws immediately on call.
    /// </summary>
    public override Task WriteState(IEnumerable<(string, string)> states, CancellationToken cancellationToken = default)
    {
        throw new NotImplementedException();
    }

    #region FUNCTIONS

    /// <summary>
    /// This and the FUNC_ commands below match _device as DlmsDeviceComm, so a null _device (before
    /// Init) falls through to NotImplementedException rather than the not-initialized message.
    /// </summary>
    public async Task METHOD_CLOCK_SHIFT_TIME()
    {
        if (_device is DlmsDeviceComm device)
        {
            await device.METHOD_CLOCK_SHIFT_TIME();
        }
        else
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// The command name is passed as a string along with the argument, so the inner method knows
    /// which command it is serving.
    /// </summary>
    public async Task FUNC_SET_TIME(DateTime FUNC_SET_TIME_ARG_TIME)
    {
        if (_device is DlmsDeviceComm device)
        {
            await device.FuncSetTime("FUNC_SET_TIME", FUNC_SET_TIME_ARG_TIME);
        }
        else
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// The four relay commands share FuncRelay and differ only in the command-name string passed
    /// first.
    /// </summary>
    public async Task FUNC_RELAY_TURN_OFF(string FUNC_RELAY_TURN_OFF_relayType)
    {
        if (_device is DlmsDeviceComm device)
        {
            await device.FuncRelay("FUNC_RELAY_TURN_OFF", FUNC_RELAY_TURN_OFF_relayType);
        }
        else
        {
            throw new NotImplementedException();
        }
    }

    public async Task FUNC_RELAY_TURN_ON(string FUNC_RELAY_TURN_ON_relayType)
    {
        if (_device is DlmsDeviceComm device)
        {
            await device.FuncRelay("FUNC_RELAY_TURN_ON", FUNC_RELAY_TURN_ON_relayType);
        }
        else
        {
            throw new NotImplementedException();
        }
    }

    public async Task FUNC_RELAY_CLOSE_CONTACTS(string relayType)
    {
        if (_device is DlmsDeviceComm device)
        {
            await device.FuncRelay("FUNC_RELAY_CLOSE_CONTACTS", relayType);
        }
        else
        {
            throw new NotImplementedException();
        }
    }

    public async Task FUNC_RELAY_OPEN_CONTACTS(string relayType)
    {
        if (_device is DlmsDeviceComm device)
        {
            await device.FuncRelay("FUNC_RELAY_OPEN_CONTACTS", relayType);
        }
        else
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Validation against _supportedTariffs runs before the device write, so anything it throws
    /// stops the write from being sent.
    /// </summary>
    public async Task<bool> FUNC_SET_TARIFF_SCHEDULE(TariffsScheduleDTO FUNC_SET_TARIFF_SCHEDULE_calendar)
    {
        if (_device is DlmsDeviceComm device)
        {
            FUNC_SET_TARIFF_SCHEDULE_calendar.ValidateTariffs(_supportedTariffs, this);
            return await device.FUNC_SET_TARIFF_SCHEDULE(FUNC_SET_TARIFF_SCHEDULE_calendar);
        }

        throw new NotImplementedException();
    }

    /// <summary>
    /// Takes no argument; it acts on whatever schedule the device already holds, such as one
    /// written by FUNC_SET_TARIFF_SCHEDULE.
    /// </summary>
    public async Task<bool> FUNC_ACTIVATE_TARIFF_SCHEDULE()
    {
        if (_device is DlmsDeviceComm device)
            return await device.FUNC_ACTIVATE_TARIFF_SCHEDULE();

        throw new NotImplementedException();
    }

    public async Task<bool> FUNC_SET_SPECIAL_DAYS_TABLE(SpecialDaysDTO FUNC_SET_SPECIAL_DAYS_TABLE_days)
    {
        if (_device is DlmsDeviceComm device)
            return await device.FUNC_SET_SPECIAL_DAYS_TABLE(FUNC_SET_SPECIAL_DAYS_TABLE_days);

        throw new NotImplementedException();
    }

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
    /// The token is passed through, so cancelling it is left to the inner KeepAlive.
    /// </summary>
    public async Task<bool> FUNC_KEEP_ALIVE(CancellationToken ct)
    {
        if (_device is DlmsDeviceComm device)
            return await device.KeepAlive(ct);

        throw new NotImplementedException();
    }

    /// <summary>
    /// Port listing and checking go to the inner device as well, so they too need Init to have
    /// built a DlmsDeviceComm.
    /// </summary>
    public async Task<string[]> FUNC_GET_AVAILABLE_PORTS(CancellationToken ct)
    {
        if (_device is DlmsDeviceComm device)
            return await device.GetAvailablePorts(ct);

        throw new NotImplementedException();
    }

    public async Task<bool> FUNC_CHECK_PORT(string port, CancellationToken ct)
    {
        if (_device is DlmsDeviceComm device)
            return await device.CheckPort(port, ct);

        throw new NotImplementedException();
    }

    /// <summary>
    /// Регистрация модулей измерения.
    /// 1. Проверяется признак блокировки синхронизации, если блокировка включеная, будет выполнятся перерасчет чередования суммирования тока.
    /// 2. Перед регистрацией устанавливается значение 13(вычисление фаз), после 2.5 сек считывается состояние объекта.
    /// 3. Успешной регистрацией считается 1 — есть чередование; при 2 записывается значение 7; 0 — результат неопределенный.
    /// </summary>
    /// <exception cref="NotImplementedException"></exception>
    /// <exception cref="Exception"></exception>
    public async Task<bool> FUNC_MEASURING_MODULES_REGISTRATION(CancellationToken ct)
    {
        // Without a DlmsDeviceComm, the NotImplementedException at the end is thrown instead.
        if (_device is DlmsDeviceComm device)
        {
            // Uses ReadStateDlms rather than ReadState and turns the result into text, so a null
            // result reaches TryParse as null, which fails and leads to the unknown-value
            // exception below.
            var synchronizationBlockStatusRes = (await device.ReadStateDlms("ST_SYNCHRONIZATION_BLOCK_STATUS", ct))?.ToString();
            // Any text that is not an unsigned 16-bit number (for example "-1" or "70000") ends in
            // the unknown-value exception, which includes the raw text.
            if (ushort.TryParse(synchronizationBlockStatusRes, out var synchronizationBlockStatus))
            {
                // Both bit 0 and bit 4 must be set: 17 (0b10001) passes, while 16 (0b10000) or 1
                // (0b00001) fails and throws the measuring-modules-missing exception.
                if ((synchronizationBlockStatus & 0b1) == 1 && (synchronizationBlockStatus & 0b10000) >> 4 == 1)
                {
                    // Starts the phase calculation with value 13; this write's result is replaced
                    // if case 2 runs and is not returned otherwise, so the phase read below
                    // decides the outcome.
                    var res = await device.WriteState("ST_PHASES_LINKING", (byte)13);
                    _runtime.LogInfo(StringLocalizer[Resources.MesWaitingPhaseAlternationRecalculation]);

                    // Gives the meter 2.5 s to recalculate; cancelling ct during the wait throws
                    // TaskCanceledException and skips the phase read.
                    await Task.Delay(2500, ct);

                    // The outcome byte is read through the plain ReadState, not ReadStateDlms.
                    var phaseControlRes = await device.ReadState("ST_PHASE_SEQUENCE_CONTROL", ct);
                    // Text that does not parse as a byte skips the switch and reaches the
                    // unknown-value exception below, which names ST_PHASE_SEQUENCE_CONTROL.
                    if (byte.TryParse(phaseControlRes, out var phaseControl))
                        switch (phaseControl)
                        {
                            // Value 2 leads to writing 7 to the same object, and the result of
                            // that second write becomes the return value, logged as success or
                            // failure.
                            case 2:
                                res = await device.WriteState("ST_PHASES_LINKING", (byte)7);
                                _runtime.LogInfo(
                                    res
                                        ? StringLocalizer[Resources.MesRegisteredSuccessfully]
                                        : StringLocalizer[Resources.MesRegisteredUnsuccessfully]);
                                return res;
                            // Value 0 means the recalculation result is undetermined, so the call
                            // throws instead of returning false.
                            case 0:
                                throw new Exception(StringLocalizer[Resources.MesPhaseAlternationRecalculationNotDefined]);
                            // Value 1 returns true without any further write.
                            case 1:
                                _runtime.LogInfo(StringLocalizer[Resources.MesRegisteredSuccessfully]);
                                return true;
                            // Any other byte (3 to 255) throws, with the received number appended
                            // to the localized text.
                            default:
                                throw new Exception(
                                    StringLocalizer[Resources.MesPhaseAlternationRecalculationError] +
                                    phaseControl);
                        }

                    // Reached only when the phase value failed to parse, because every switch
                    // branch returns or throws.
                    throw new Exception(
                        string.Format(StringLocalizer[Resources.Log_UnknownValueReceived],
                            phaseControlRes, "ST_PHASE_SEQUENCE_CONTROL"));
                }

                // Reached when the status parsed but bit 0 or bit 4 was clear.
                throw new Exception(StringLocalizer[Resources.MesMeasuringModulesMissing]);
            }

            throw new Exception(string.Format(StringLocalizer[Resources.Log_UnknownValueReceived],
                synchronizationBlockStatusRes, "ST_SYNCHRONIZATION_BLOCK_STATUS"));
        }

        throw new NotImplementedException();
    }

    /// <summary>
    /// After the DlmsDeviceComm check the call goes through _device, returning its task without
    /// awaiting it.
    /// </summary>
    public override Task<string> TryDetectMap(DeviceConfiguration deviceConfiguration,
        LibraryStoreBase<IProtocolLibrary> protocols, LibraryStoreBase<IChannelLibrary> channels, CancellationToken cancellationToken = default)
    {
        if (_device is DlmsDeviceComm device)
            return _device.TryDetectMap(deviceConfiguration, protocols, channels, cancellationToken);
        throw new NotImplementedException();
    }

    /// <summary>
    /// The DTO carries the counter symbols, and choosing which counters to reset is left to the
    /// inner device.
    /// </summary>
    public async Task<bool> FUNC_VIOLATION_COUNTERS_RESET(ViolationCountersDTO counterSymbols, CancellationToken ct)
    {
        if (_device is DlmsDeviceComm device)
            return await device.FUNC_VIOLATION_COUNTERS_RESET(counterSymbols, ct);

        throw new NotImplementedException();
    }

    public async Task<bool> FUNC_CURRENT_CAPTURE(CancellationToken ct = default)
    {
        if (_device is DlmsDeviceComm device)
            return await device.FUNC_CURRENT_CAPTURE(ct);

        throw new NotImplementedException();
    }

    /// <summary>
    /// This and the remaining reset and seal commands take only a token, so what each one writes is
    /// defined by the matching DlmsDeviceComm method.
    /// </summary>
    public async Task<bool> FUNC_CRIMP_ELECTRONIC_SEALS(CancellationToken ct = default)
    {
        if (_device is DlmsDeviceComm device)
            return await device.FUNC_CRIMP_ELECTRONIC_SEALS(ct);

        throw new NotImplementedException();
    }

    public async Task<bool> FUNC_CLEARING_MAGNETIC_FIELD(CancellationToken ct = default)
    {
        if (_device is DlmsDeviceComm device)
            return await device.FUNC_CLEARING_MAGNETIC_FIELD(ct);

        throw new NotImplementedException();
    }

    public async Task<bool> FUNC_RESET_INITIATIVE_OTPUT_MESSAGES(InitiativeOutputMessagesDTO messages,
        CancellationToken ct = default)
    {
        if (_device is DlmsDeviceComm device)
            return await device.FUNC_RESET_INITIATIVE_OTPUT_MESSAGES(messages, ct);

        throw new NotImplementedException();
    }

    /// <summary>
    /// Forwards to a separate inner method from FUNC_CRIMP_ELECTRONIC_SEALS above.
    /// </summary>
    public async Task<bool> FUNC_DELAYED_CRIMP_ELECTRONIC_SEALS(CancellationToken ct = default)
    {
        if (_device is DlmsDeviceComm device)
            return await device.FUNC_DELAYED_CRIMP_ELECTRONIC_SEALS(ct);

        throw new NotImplementedException();
    }

    public async Task<bool> FUNC_RESET_SAVINGS_BLOCK(CancellationToken ct = default)
    {
        if (_device is DlmsDeviceComm device)
            return await device.FUNC_RESET_SAVINGS_BLOCK(ct);

        throw new NotImplementedException();
    }

    public async Task<bool> FUNC_REGISTER_MONITOR_EVENTS_RESET(CancellationToken ct = default)
    {
        if (_device is DlmsDeviceComm device)
            return await device.FUNC_REGISTER_MONITOR_EVENTS_RESET(ct);

        throw new NotImplementedException();
    }

    #endregion

    #region IUpgradable

        /// <summary>
        /// The upgrade members use an as-cast with a null test, which works the same as the pattern
        /// checks above: before Init, or with any other inner type, they throw
        /// NotImplementedException.
        /// </summary>
        public bool IsEqualVersion(string left, string right)
        {
            var dlms = _device as DlmsDeviceComm;
            if (dlms != null)
                return dlms.IsEqualVersion(left, right);
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns the inner task directly, so any ErrorType it produces reaches the caller
        /// unchanged.
        /// </summary>
        public Task<ErrorType> CheckVersion(string deviceVersion, FirmwareContainer firmwareContainer, CancellationToken cancellationToken = default)
        {
            var dlms = _device as DlmsDeviceComm;
            if (dlms != null)
                return dlms.CheckVersion(deviceVersion, firmwareContainer, cancellationToken);
            throw new NotImplementedException();
        }

        /// <summary>
        /// Maps to the inner ImageTransferClearDevice, passing the version string through.
        /// </summary>
        public Task ClearDevice(string deviceVersion, CancellationToken cancellationToken = default)
        {
            var dlms = _device as DlmsDeviceComm;
            if (dlms != null)
                return dlms.ImageTransferClearDevice(deviceVersion, cancellationToken);
            throw new NotImplementedException();
        }

        /// <summary>
        /// Maps to ImageTransferInitialization; the uint it returns comes straight from the inner
        /// device.
        /// </summary>
        public Task<uint> Initialization(uint blockSize, FirmwareContainer firmwareContainer, CancellationToken cancellationToken = default)
        {
            var dlms = _device as DlmsDeviceComm;
            if (dlms != null)
                return dlms.ImageTransferInitialization(blockSize, firmwareContainer, cancellationToken);
            throw new NotImplementedException();
        }

        /// <summary>
        /// Passes the caller's block count, and the inner device builds the set of block numbers
        /// still missing.
        /// </summary>
        public Task<ISet<uint>> ReadNotTransferredBlocks(long blockCount, CancellationToken cancellationToken = default)
        {
            var dlms = _device as DlmsDeviceComm;
            if (dlms != null)
                return dlms.ReadNotTransferredBlocks(blockCount, cancellationToken);
            throw new NotImplementedException();
        }

        /// <summary>
        /// Each block is sent by number and size taken from the same FirmwareContainer, so the
        /// caller must keep blockSize consistent with Initialization.
        /// </summary>
        public Task<uint> SendBlock(uint blockNum, uint blockSize, FirmwareContainer firmwareContainer, CancellationToken cancellationToken = default)
        {
            var dlms = _device as DlmsDeviceComm;
            if (dlms != null)
                return dlms.ImageTransferSendBlock(blockNum, blockSize, firmwareContainer, cancellationToken);
            throw new NotImplementedException();
        }

        /// <summary>
        /// Forwards to ImageTransferApply and returns its boolean result as is.
        /// </summary>
        public Task<bool> Apply(CancellationToken token = default)
        {
            var dlms = _device as DlmsDeviceComm;
            if (dlms != null)
                return dlms.ImageTransferApply(token);
            throw new NotImplementedException();
        }
        #endregion
}
