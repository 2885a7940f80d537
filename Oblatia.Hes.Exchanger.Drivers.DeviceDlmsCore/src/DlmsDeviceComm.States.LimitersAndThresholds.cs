/*
 * Reads a meter's limiter, threshold, alarm, maximum-hour, configurator security level, device
 * point text and SPODES version states, and turns them into exchange DTOs or strings. Values come
 * either from ReadStateLocal, which takes a symbol string, or from ReadStateDlms, which returns
 * raw Gurux values such as GXStructure, GXArray or byte buffers. Limiters pass through three
 * layers: ReadLimiters names each limiter, ReadLimiter(string) picks its threshold symbol and unit
 * through ReadThresholdValue, and ReadLimiter(LimiterType, …) reads the timing and action states
 * that share a literal suffix. The low-level helpers return null when a state is missing; most
 * public-facing readers log through _runtime and throw UnsupportedDataException on data they
 * cannot decode. GetMaxHours decodes the byte hour pairs for both maximum-hour readers.
 */
#pragma warning disable S125 // Sections of code should not be commented out
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Cloud.Primitives.Exchange.LimitersAndThresholds;
using System.Text.Json;
using static Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process.MapObject;

using Oblatia.Cloud.Primitives.Exchange.MaximumHours;
using Oblatia.Cloud.Primitives.Exchange.SecureSetup;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsCommon;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.MapProcess;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process;
using Gurux.DLMS;
using Gurux.DLMS.Enums;
using Gurux.DLMS.ManufacturerSettings;
using System.Text;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore;

/// <summary>
/// DLMS device state management.
/// </summary>
public partial class DlmsDeviceComm
{
    #region Private Methods

    /// <summary>
    /// Read a single limiter.
    /// </summary>
    private async Task<Limiter?> ReadLimiter(LimiterType limiterType, string literal,
        Threshold? threshold, CancellationToken cancellationToken = default)
    {
        // Symbols are built from the literal suffix, e.g. "ACTIV_POWER" gives
        // LIMITER_MIN_OVER_TIME_ACTIV_POWER; a non-string or empty state counts as missing.
        var mintimeOver = await ReadStateLocal($"LIMITER_MIN_OVER_TIME_{literal}", cancellationToken)
                            is string mtoStr && !string.IsNullOrEmpty(mtoStr) ? mtoStr : null;
        // Without both timing values no Limiter can be built, so the method stops before reading
        // the actions or the monitor.
        if (mintimeOver == null)
        {
            return null;
        }

        var mintimeUnder = await ReadStateLocal($"LIMITER_MIN_UNDER_TIME_{literal}", cancellationToken)
                             is string mtuStr && !string.IsNullOrEmpty(mtuStr) ? mtuStr : null;
        if (mintimeUnder == null)
        {
            return null;
        }

        var actionsStr = await ReadStateLocal($"LIMITER_ACTION_{literal}", cancellationToken)
                             is string actionsString && !string.IsNullOrEmpty(actionsString) ? actionsString : null;

        // Stays empty for every limiter type other than ActivePower, and also when the monitor
        // lookup below fails.
        string monitorPhysType = string.Empty;

        // Найдем монитор лимита, так как в физической СКД он является ссылкой на монитор параметра.
        var monitorStateLocalSymbol = $"LIMITER_MONITOR_{literal}";
        // The lookup runs only when the map defines the monitor symbol; otherwise the limiter is
        // built with an empty physical type.
        if (limiterType == LimiterType.ActivePower && _mapPocess.GetDlmsBySymbolObject(monitorStateLocalSymbol, out var monitorObjRef))
        {
            // The monitor state holds a logical name, which is then matched against the logical
            // names of MeasTag entries in the map.
            var monitorObject = await ReadStateLocal(monitorStateLocalSymbol, cancellationToken);

            // Физический тип.
            var mapMonitorObject = _mapPocess.MapObjects.FirstOrDefault(s => s.SymbolObject is MeasTag && s.DlmsObjectInfo.LogicalName == monitorObject);
            if (mapMonitorObject != null && mapMonitorObject.SymbolObject is MeasTag measTagSym)
            {
                monitorPhysType = measTagSym.PhysType;
            }
            else
            {
                // Only logged: the limiter is still returned, with an empty physical type.
                _runtime.LogError($"Возникла ошибка при чтении монитора лимита мощности: объект физической величины не найден в карте ");
            }
        }

        if (!string.IsNullOrEmpty(actionsStr))
        {
            // The action state is JSON for a pair of RelayTypeForAction values; Item1 and Item2 go
            // into the Limiter in that order. Missing or null-deserialized actions make the method
            // return null.
            if (JsonSerializer.Deserialize<Tuple<RelayTypeForAction, RelayTypeForAction>>(actionsStr) is var actions && actions is not null)
            {
                // uint.Parse throws FormatException or OverflowException if a timing state is not
                // a decimal number that fits in a uint, e.g. "-5" or "abc".
                return new Limiter(limiterType,
                                   monitorPhysType,
                                   threshold?.Value,
                                   uint.Parse(mintimeOver),
                                   uint.Parse(mintimeUnder),
                                   actions.Item1,
                                   actions.Item2);
            }
        }

        return null;
    }

    /// <summary>
    /// Read LimiterDTO.
    /// </summary>
    private async Task<LimiterDTO> ReadLimiters(CancellationToken cancellationToken = default)
    {
        // Limiters are added in a fixed order: active power, current, voltage, imbalance, magnetic
        // field, temperature.
        var limiters = new List<Limiter>();

        // Лимит по активной мощности
        var limiter = await ReadLimiter("ST_LIMITER_ACTIVE_POWER", cancellationToken);
        if (limiter != null) limiters.Add(limiter);

        // Лимит по току
        limiter = await ReadLimiter("ST_LIMITER_CURRENT", cancellationToken);
        if (limiter != null) limiters.Add(limiter);

        // Лимит по напряжению
        limiter = await ReadLimiter("ST_LIMITER_VOLTAGE", cancellationToken);
        if (limiter != null) limiters.Add(limiter);

        // Лимит по имбалансу
        limiter = await ReadLimiter("ST_LIMITER_IMBALANCE", cancellationToken);
        if (limiter != null) limiters.Add(limiter);

        // Лимит по магнитному полю
        limiter = await ReadLimiter("ST_LIMITER_MAGNETIC_FILED_PRESENT", cancellationToken);
        if (limiter != null) limiters.Add(limiter);

        // Лимит по датчику температуры
        limiter = await ReadLimiter("ST_LIMITER_TEMPERATURE", cancellationToken);
        if (limiter != null) limiters.Add(limiter);

        return new LimiterDTO(limiters);
    }

    /// <summary>
    /// Read Limiter DTO.
    /// </summary>
    private async Task<Limiter?> ReadLimiter(string limiterState,
        CancellationToken cancellationToken = default)
    {
        // Each case pairs a threshold symbol and unit with a LimiterType and the literal suffix
        // used by the timing and action states.
        switch (limiterState)
        {
            case "ST_LIMITER_ACTIVE_POWER":
                // For active power, current, voltage and temperature a missing threshold goes
                // straight to the throw after the switch.
                var powerLimiterThreshold = await ReadThresholdValue("THR_LIMITER_ACTIV_POWER_VALUE", "MEAS_U_WATT", cancellationToken);
                if (powerLimiterThreshold != null)
                {
                    var powerLimiter = await ReadLimiter(LimiterType.ActivePower, "ACTIV_POWER", powerLimiterThreshold, cancellationToken);
                    if (powerLimiter != null) return powerLimiter;
                }
                break;
            case "ST_LIMITER_CURRENT":
                var currentLimiterThreshold = await ReadThresholdValue("THR_LIMITER_MAX_CURRENT_VALUE", "MEAS_U_PERCENT", cancellationToken);
                if (currentLimiterThreshold != null)
                {
                    var currentLimiter = await ReadLimiter(LimiterType.Current, "CURRENT", currentLimiterThreshold, cancellationToken);
                    if (currentLimiter != null) return currentLimiter;
                }
                break;
            case "ST_LIMITER_VOLTAGE":
                var voltageLimiterThreshold = await ReadThresholdValue("THR_LIMITER_MAX_VOLTAGE_VALUE", "MEAS_U_PERCENT", cancellationToken);
                if (voltageLimiterThreshold != null)
                {
                    var voltageLimiter = await ReadLimiter(LimiterType.Voltage, "VOLTAGE", voltageLimiterThreshold, cancellationToken);
                    if (voltageLimiter != null) return voltageLimiter;
                }
                break;
            case "ST_LIMITER_MAGNETIC_FILED_PRESENT":
                // The magnetic-field limiter carries no threshold value; the imbalance limiter's is
                // the differential current threshold.
                var magneticFieldLimiter = await ReadLimiter(LimiterType.MagneticField, "MAGNETIC", null, cancellationToken);
                if (magneticFieldLimiter != null) return magneticFieldLimiter;
                break;
            case "ST_LIMITER_IMBALANCE":
                // The threshold is read inline and may be null; ReadLimiter then passes a null
                // threshold value into the Limiter instead of failing.
                var unbalanceLimiter = await ReadLimiter(LimiterType.Unbalance, "UNBALANS", await ReadThresholdValue("THR_OVER_DIFF_CURRENT_VALUE", "MEAS_U_AMPERE", cancellationToken), cancellationToken);
                if (unbalanceLimiter != null) return unbalanceLimiter;
                break;
            case "ST_LIMITER_TEMPERATURE":
                var temperatureLimiterThreshold = await ReadThresholdValue("THR_LIMITER_TEMPERATURE", "MEAS_U_CELSIUS", cancellationToken);
                if (temperatureLimiterThreshold != null)
                {
                    var temperatureLimiter = await ReadLimiter(LimiterType.TemperatureSensor, "TEMPERATURE", temperatureLimiterThreshold, cancellationToken);
                    if (temperatureLimiter != null) return temperatureLimiter;
                }
                break;
            default:
                // An unknown state name is a caller error and is reported with its own exception
                // type, separate from a missing device value.
                throw new NotImplementedException(limiterState);
        }

        // Reached whenever a known limiter yields no threshold or no Limiter; the localized
        // read-error text gets the state name and an empty detail.
        throw new UnsupportedDataException(
            string.Format(GetLocalizedString("Log_ReadError"), limiterState, string.Empty), true);
    }

    /// <summary>
    /// Read thresholds.
    /// </summary>
    private async Task<ThresholdsDTO> ReadThresholds(CancellationToken cancellationToken = default)
    {
        // Unlike ReadLimiters, missing thresholds are simply left out, so the list holds from zero
        // to twelve entries in call order.
        var thresholds = new List<Threshold>();

        // Порог превышения разницы потребления
        var threshold = await ReadThresholdValue("THR_OVER_DIFF_CURRENT_VALUE", "MEAS_U_AMPERE", cancellationToken);
        if (threshold != null) thresholds.Add(threshold);

        // Время превышения разницы потребления
        threshold = await ReadThresholdValue("THR_OVER_DIFF_CURRENT_TIME", "PT_SECOND", cancellationToken);
        if (threshold != null) thresholds.Add(threshold);

        // Значение порога коэффициента реактивной мощности
        threshold = await ReadThresholdValue("THR_OVER_REACTIVE_POWER_FACTOR_VALUE", "", cancellationToken);
        if (threshold != null) thresholds.Add(threshold);

        // Продолжительность контроля коэффициента реактивной мощности
        threshold = await ReadThresholdValue("THR_OVER_REACTIVE_POWER_FACTOR_TIME", "PT_SECOND", cancellationToken);
        if (threshold != null) thresholds.Add(threshold);

        // Мощность нагрузки на интервале
        threshold = await ReadThresholdValue("THR_OVER_ACTIVE_POWER_ON_INTERVAL", "MEAS_U_WATT", cancellationToken);
        if (threshold != null) thresholds.Add(threshold);

        // Мощность нагрузки на интервале в часы пик
        threshold = await ReadThresholdValue("THR_OVER_ACTIVE_POWER_ON_INTERVAL_DURING_PEAK", "MEAS_U_WATT", cancellationToken);
        if (threshold != null) thresholds.Add(threshold);

        // Порог активности потребителя в %
        threshold = await ReadThresholdValue("ST_CURRENT_THRESHOLD_PERSENT_OF_NOMINAL", "MEAS_U_PERCENT", cancellationToken);
        if (threshold != null) thresholds.Add(threshold);

        // Согласованное напряжение электропитания
        threshold = await ReadThresholdValue("ST_AGREED_VOLTAGE_POWER_SUPPLY", "MEAS_U_VOLT", cancellationToken);
        if (threshold != null) thresholds.Add(threshold);

        // Порог отсутствия напряжения
        threshold = await ReadThresholdValue("ST_VOLTAGE_MISSING_THRESHOLD", "MEAS_U_PERCENT", cancellationToken);
        if (threshold != null) thresholds.Add(threshold);

        // Порог провала напряжения
        threshold = await ReadThresholdValue("ST_VOLTAGE_SAG_THRESHOLD", "MEAS_U_PERCENT", cancellationToken);
        if (threshold != null) thresholds.Add(threshold);

        // Порог превышения напряжения
        threshold = await ReadThresholdValue("ST_VOLTAGE_SWELL_THRESHOLD", "MEAS_U_PERCENT", cancellationToken);
        if (threshold != null) thresholds.Add(threshold);

        // Порог отклонения частоты
        threshold = await ReadThresholdValue("ST_FREQUENCY_DEVIATION_THRESHOLD", "MEAS_U_HERTZ", cancellationToken);
        if (threshold != null) thresholds.Add(threshold);

        return new ThresholdsDTO(thresholds);
    }

    /// <summary>
    /// Read a single threshold.
    /// </summary>
    private async Task<Threshold?> ReadThresholdValue(string thresholdType, string valueUnit, CancellationToken cancellationToken = default)
    {
        // The raw state string is kept as is and paired with the given unit tag; no numeric
        // parsing happens here.
        if (await ReadStateLocal(thresholdType, cancellationToken) is string value && !string.IsNullOrEmpty(value))
        {
            return new Threshold(thresholdType, new ThresholdValue(value, valueUnit));
        }

        return null;
    }

    /// <summary>
    /// Read alarm register DTO.
    /// </summary>
    private async Task<AlarmRegister> ReadAlarmRegister(CancellationToken cancellationToken = default)
    {
        // ST_ALARM_REGISTER is required: a null, empty or whitespace value throws before parsing.
        var alarmState = await ReadStateLocal("ST_ALARM_REGISTER", cancellationToken);
        ArgumentException.ThrowIfNullOrWhiteSpace(alarmState);

        // The state must be a decimal unsigned 32-bit number; the same code is stored in the
        // result together with the alarm list the converter derives from it.
        uint alarmCode = uint.Parse(alarmState);
        var list = DlmsConverters.AlarmRegisterConverter.ParseAlarms(alarmCode);

        return new AlarmRegister(alarmCode, list);
    }


    /// <summary>
    /// Read BigLoadHoursDTO.
    /// </summary>
    private async Task<BigLoadHoursDTO> ReadBigLoadHours(CancellationToken ct = default)
    {
        var obj = await ReadStateDlms("ST_BIG_LOADS_HOURS", ct);
        // The device value must be a two-element structure of start hour and end hour.
        if (obj is not null &&
            obj is GXStructure && (obj as GXStructure)!.Count() == 2)
        {
            // Cast<byte> throws InvalidCastException when an element is not a boxed byte.
            var array = ((GXStructure)obj).Cast<byte>().ToArray();

            // For example, {8, 20} gives an interval from 08:00 to 20:00, {0, 0} turns calculation
            // off, and {25, 3} gives null and leads to the log and throw below.
            if (GetMaxHours(array[0], array[1]) is TimePeriod maxTimePeriod)
                return new BigLoadHoursDTO(maxTimePeriod);
        }

        string log = string.Format(GetLocalizedString("Log_UnknownValueReceived"), "ST_BIG_LOADS_HOURS", obj);
        _runtime.LogError(log);

        throw new UnsupportedDataException(log, true);
    }

    private bool CheckHour(byte hour)
    {
        // A byte is never negative, so this accepts exactly 0 to 23.
        return hour >= 0 && hour <= 23;
    }

    /// <summary>
    /// Maps an hour pair to a TimePeriod, or null when neither special code nor a valid hour range
    /// applies.
    /// </summary>
    private TimePeriod? GetMaxHours(byte hourFrom, byte hourUntil)
    {
        // Equal hours act as mode codes: 0,0 means not calculated, 255,255 means the whole day,
        // both with 00:00 times.
        if (hourFrom == hourUntil)
        {
            if (hourFrom == 0)
            {
                return new TimePeriod(CalculationMaximums.NOT_CALCULATE, new TimeOnly(0, 0), new TimeOnly(0, 0));
            }
            else if (hourFrom == 255)
            {
                return new TimePeriod(CalculationMaximums.CALCULATE_ALL_DAY, new TimeOnly(0, 0), new TimeOnly(0, 0));
            }
        }

        // Any other pair of hours from 0 to 23 is an interval, including equal pairs such as 5,5
        // (05:00 to 05:00) and wrapped ones such as 22,6. Values 24 to 254 always end in null.
        if (CheckHour(hourFrom) && CheckHour(hourUntil))
        {
            return new TimePeriod(CalculationMaximums.CALCULATE_INTERVAL, new TimeOnly(hourFrom, 0), new TimeOnly(hourUntil, 0));
        }

        return null;
    }

    /// <summary>
    /// Read MorningEveningMaxHoursDTO.
    /// </summary>
    private async Task<MorningEveningMaxHoursDTO> ReadMorningEveningMaxHours(CancellationToken ct = default)
    {
        var obj = await ReadStateDlms("ST_MORNING_EVENING_MAX_HOURS", ct);
        // Expects an array of exactly two structures: the morning pair first, then the evening
        // pair.
        if (obj is not null &&
            obj is GXArray && (obj as GXArray)!.Count == 2)
        {
            var array = (obj as GXArray)!.ToArray();
            var morning = (array[0] as GXStructure)!.Cast<byte>().ToArray();
            var evening = (array[1] as GXStructure)!.Cast<byte>().ToArray();

            // Both periods must decode; if either gives null, the whole value is treated as
            // unknown.
            if (GetMaxHours(morning[0], morning[1]) is TimePeriod maxTimePeriodMorning &&
                GetMaxHours(evening[0], evening[1]) is TimePeriod maxTimePeriodEvening)
            {
                return new MorningEveningMaxHoursDTO(maxTimePeriodMorning, maxTimePeriodEvening);
            }
        }

        string log = string.Format(GetLocalizedString("Log_UnknownValueReceived"), "ST_MORNING_EVENING_MAX_HOURS", obj);
        _runtime.LogError(log);

        throw new UnsupportedDataException(log, true);
    }

    private async Task<string> ReadConfiguratorSecureLevel(CancellationToken ct = default)
    {
        var obj = await ReadStateDlms("ST_CONFIGURATOR_SECURITY_LEVEL", ct);
        // The raw value is mapped to a ConfiguratorSecureLevelDTO member name; a number with no
        // defined member gives null and ends in the log and throw.
        if (obj is not null &&
            Enum.GetName(typeof(ConfiguratorSecureLevelDTO), obj) is var name && name is not null)
        {
            return name;
        }

        string log = string.Format(GetLocalizedString("Log_UnknownValueReceived"), "ST_CONFIGURATOR_SECURITY_LEVEL", obj);
        _runtime.LogError(log);

        throw new UnsupportedDataException(log, true);
    }

    /// <summary>
    /// Read ST_DEVICE_POINT_DATA in DlmsObject.
    /// </summary>
    private async Task<string> ReadDevicePointData(CancellationToken ct = default)
    {
        var obj = await ReadStateDlms("ST_DEVICE_POINT_DATA", ct);
        if (obj is not null)
        {
            // The same decoding is applied whether Gurux returns a GXByteBuffer or a plain byte
            // array.
            if (obj is GXByteBuffer buffer)
            {
                string asString = Encoding.UTF8.GetString(buffer.Data);
                // Zero bytes are removed wherever they occur, so the fixed-size padding written by
                // WriteDevicePointData does not show up in the text.
                return asString.Replace("\0", "");
            }
            else if (obj is byte[] bytes)
            {
                string asString = Encoding.UTF8.GetString(bytes);
                return asString.Replace("\0", "");
            }
        }

        string log =string.Format(GetLocalizedString("Log_UnknownValueReceived"), "ST_DEVICE_POINT_DATA", $"{obj} - {obj?.GetType()}");
        _runtime.LogError(log);
        throw new UnsupportedDataException(log, true);
    }

    /// <summary>
    /// Write ST_DEVICE_POINT_DATA in DlmsObject.
    /// </summary>
    private async Task<bool> WriteDevicePointData(DlmsObject dlmsObj, object value, CancellationToken ct = default)
    {
        if (value != null && value.ToString() is string stringValue)
        {

            // The text goes to the device as a fixed 64-byte block: "ABC" is sent as 3 bytes
            // followed by 61 zeros, and a 70-byte string keeps only its first 64 bytes, which can
            // split a multi-byte UTF-8 character.
            var bytes = Encoding.UTF8.GetBytes(stringValue);
            var bytesToSend = new byte[64];
            Array.Copy(bytes, 0, bytesToSend, 0, Math.Min(bytesToSend.Length, bytes.Length));
            // The result of DlmsWrite is returned as is; the write goes to the object's own
            // logical name, attribute index, class and data type.
            return await _dlms.DlmsWrite(dlmsObj.LogicalName, dlmsObj.Index, dlmsObj.ObjectClass, bytesToSend, dlmsObj.DataType, ct);
        }

        // Only a null value, or one whose ToString returns null, reaches this log-and-throw path.
        string log = string.Format(GetLocalizedString("Log_WriteError"), "ST_DEVICE_POINT_DATA", "");
        _runtime.LogError(log);
        throw new UnsupportedDataException(log, true);
    }

    private async Task<string> ReadSpodesVersion(CancellationToken ct = default)
    {
        var obj = await ReadStateDlms("ST_SPODES_SPECIFICATION_VERSION", ct);
        // The octet string comes as a GXByteBuffer or a plain byte array.
        if (obj is GXByteBuffer or byte[])
        {
            // Zero padding is stripped after decoding, just as in ReadDevicePointData.
            string asString = Encoding.UTF8.GetString(obj as byte[] ?? ((GXByteBuffer)obj).Data);
            return asString.Replace("\0", "");
        }

        else
        {
            string log = string.Format(GetLocalizedString("Log_UnknownValueReceived"), "ST_SPODES_SPECIFICATION_VERSION", obj);
            _runtime.LogError(log);

            throw new UnsupportedDataException(log, true);
        }
    }

    /// <summary>
    /// Unlike the overload above, this one reads through _dlms.ReadState using the map entry's
    /// object details and never throws: any exception is passed to the runtime handler, logged with
    /// its message, and turned into null.
    /// </summary>
    private async Task<string?> ReadSpodesVersion(CancellationToken ct = default, bool readAsState = true)
    {
        try
        {
            // The map entry is found by comparing the symbol object's string form with the state
            // name; with no match the method returns null without reading.
            var versionObject = _mapPocess.MapObjects.FirstOrDefault(w => w.SymbolObject.ToString() == "ST_SPODES_SPECIFICATION_VERSION");
            if (versionObject != null)
            {
                var value = await _dlms.ReadState(versionObject.DlmsObjectInfo.LogicalName, versionObject.DlmsObjectInfo.Index, versionObject.DlmsObjectInfo.ObjectClass, versionObject.DlmsObjectInfo.DataType, ct);
                if (!string.IsNullOrEmpty(value))
                {
                    // Trailing or embedded zero characters are removed; an empty or null read
                    // value leads to null instead.
                    return value.Replace("\0", "");
                }
            }
        }
        catch (Exception ex)
        {
            _runtime.HandleException(ex, nameof(ReadSpodesVersion));
            var log = string.Format(GetLocalizedString("Log_SpodesVersionReadError"), ex.Message);
            _runtime.LogError(log);

        }
        return null;
    }

    #endregion
}
