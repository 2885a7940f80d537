/*
 * Reads and decodes meter configuration over DLMS and writes per-relay monitor settings, all
 * reporting failures as UnsupportedDataException after logging through _runtime. ReadSpecialDays
 * reads a mapped table object and turns Gurux error codes into either an empty result or an
 * exception. ReadDeviceModel decodes a 32-bit model word into a ';'-joined description plus port,
 * relay and flag sets, and caches the result in _deviceModel. WriteMonitorEventFilter depends on
 * that cache, calling ReadDeviceModel first when it is null, to learn which relays exist before it
 * validates the request and writes a threshold and an event filter for each one. The
 * GetRelayStateName overloads convert between relay enums and the relay names used in state
 * symbols.
 */
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Cloud.Primitives.Exchange.TariffSchedule;
using Oblatia.Cloud.Primitives.Exchange.Interfaces;
using Oblatia.Cloud.Primitives.Exchange.RegisterMonitor;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Abstracts;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DeviceCommon;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.STO;
using Gurux.DLMS.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore
{
    public partial class DlmsDeviceComm : Device
    {
        /// <summary>
        /// Returns the special days table as the device reports it; a device that reports the data
        /// block unavailable gets an empty table serialized as JSON, so callers see no special days
        /// instead of an error.
        /// </summary>
        private async Task<string> ReadSpecialDays(CancellationToken cancellationToken = default)
        {
            // Without this map symbol there is no logical name, index or class to address, so the
            // else branch logs and throws.
            if (_mapPocess.GetDlmsBySymbolObject("ST_SPECIAL_DAYS_TABLE", out var currentSpecialDaysObject))
            {
                var specialDaysObject = currentSpecialDaysObject.DlmsObjectInfo;
                try
                {
                    // The object is addressed by the mapped logical name, attribute index,
                    // interface class and data type, all taken from the map entry.
                    return await _dlms.ReadStateCore(specialDaysObject.LogicalName, specialDaysObject.Index, specialDaysObject.ObjectClass,
                        specialDaysObject.DataType, cancellationToken);

                }
                catch (Gurux.DLMS.GXDLMSException ex)
                {
                    switch (ex.ErrorCode)
                    {
                        // Hardware fault and undefined object both share the "object unavailable"
                        // message keyed by the logical name.
                        case (int)ErrorCode.HardwareFault:
                        case (int)ErrorCode.UndefinedObject:
                            throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_ObjectUnavailable"),
                                specialDaysObject.LogicalName));
                        case (int)ErrorCode.DataBlockUnavailable:
                            // This error code is treated as success with an empty SpecialDaysDTO
                            // array.
                            return JsonSerializer.Serialize(new SpecialDaysDTO(Array.Empty<SpecialDay>()));
                        default:
                            // The resource key for the code is formed by appending the ErrorCode
                            // name, e.g. ReadWriteDenied gives "Log_ErrorCodeReadWriteDenied", so
                            // each reported code needs a matching string.
                            string logMessage = GetLocalizedString("Log_StateReadError");
                            logMessage = string.Format(logMessage, specialDaysObject.LogicalName,
                                                                   specialDaysObject.Index,
                                                                   specialDaysObject.ObjectClass,
                                                                   GetLocalizedString("Log_ErrorCode" + (ErrorCode)ex.ErrorCode));
                            throw new UnsupportedDataException(logMessage, false, null);
                    }
                }
                catch (OperationCanceledException)
                {
                    // Rethrown unchanged so the generic handler below does not wrap cancellation
                    // in UnsupportedDataException.
                    throw;
                }
                catch (Exception e)
                {
                    // Any other failure uses the same state-read message, with the exception text
                    // where the error code name would go.
                    string logMessage = GetLocalizedString("Log_StateReadError");
                    logMessage = string.Format(logMessage, specialDaysObject.LogicalName,
                                                           specialDaysObject.Index,
                                                           specialDaysObject.ObjectClass,
                                                           e.Message);
                    throw new UnsupportedDataException(logMessage, false, null);
                }
            }
            else
            {
                var logMessage = string.Format(GetLocalizedString("Log_UnsupportedObject"), "ST_SPECIAL_DAYS_TABLE");
                _runtime.LogError(logMessage);
                throw new UnsupportedDataException(logMessage);
            }
        }

        /// <summary>
        /// Returns the model description, decoding ST_DEVICE_MODEL once and caching the result in
        /// _deviceModel; rawData chooses ReadStateRaw over ReadStateDlms for the read.
        /// </summary>
        private async Task<string> ReadDeviceModel(CancellationToken ct = default, bool rawData = true)
        {
            // The cache is used only when the description is non-blank, so a cached model with a
            // blank description is read again on the next call.
            if (_deviceModel != null && !string.IsNullOrWhiteSpace(_deviceModel.ModelDescr))
            {
                return _deviceModel.ModelDescr;
            }
            object? deviceModelValue = null;
            try
            {
                if (rawData)
                {
                    deviceModelValue = await ReadStateRaw("ST_DEVICE_MODEL", ct);
                }
                else
                {
                    deviceModelValue = await ReadStateDlms("ST_DEVICE_MODEL", ct);
                }
            }
            catch (Gurux.DLMS.GXDLMSException ex)
            {
                string logMsg = GetLocalizedString("Log_DeviceModelReadError");
                switch (ex.ErrorCode)
                {
                    case (int)Gurux.DLMS.Enums.ErrorCode.HardwareFault:
                    case (int)Gurux.DLMS.Enums.ErrorCode.UndefinedObject:
                        // When NotCheckModel() returns true, an absent model object is tolerated:
                        // an empty DeviceModel is cached and its description returned instead of
                        // throwing.
                        if (NotCheckModel() == false)
                        {
                            throw new UnsupportedDataException(logMsg + " "
                                                             + string.Format(GetLocalizedString("Log_ObjectUnavailable"),
                                                             String.Empty));
                        }
                        else
                        {
                            _deviceModel = new DeviceModel();
                            return _deviceModel.ModelDescr;
                        }
                    default:
                        // Other Gurux codes are reported with their localized text followed by the
                        // numeric code in parentheses.
                        throw new UnsupportedDataException(logMsg + " " + GetLocalizedString(ex.ErrorCode.ToString()) + " "
                                                         + "(" + ex.ErrorCode + ")");
                }
            }
            catch
            {
                throw;
            }

            // The value is converted to a string and must parse as an unsigned 32-bit integer;
            // null or non-numeric values are logged and rejected.
            if (deviceModelValue == null || !uint.TryParse(deviceModelValue.ToString(), out var deviceModel))
            {
                string logMessage = string.Format(GetLocalizedString("Log_UnknownValueReceived"), "ST_DEVICE_MODEL", deviceModelValue) ;
                _runtime.LogError(logMessage);
                throw new UnsupportedDataException(logMessage);
            }

            List<string> deviceComposition = new List<string>();
            // The first item is the raw word in uppercase hex, e.g. 4933 gives "(1345)".
            deviceComposition.Add("(" + deviceModel.ToString("X") + ")");
            var uIntBit = sizeof(UInt32) * 8;
            uint max = UInt32.MaxValue;
            byte bit = 21; //Control switching scheme for Aron
            byte parametrValue = GetBitValue(deviceModel, bit);
            bit = 0;
            byte uSizeModel = 4;
            // Subtraction binds tighter than shift and shift tighter than &, so this is
            // deviceModel & (0xFFFFFFFF >> 28), the low four bits; for 0x1345 that is 5.
            uint deviceTypeByConnectionInt = deviceModel & max >> uIntBit - uSizeModel;
            var deviceModelInfo = new Dictionary<string, bool>();

            // With the bit-21 flag equal to 1, the nibble is matched against the Aron-scheme enum
            // and no relay map is built, so deviceModelInfo stays empty and no relays are listed.
            if (parametrValue == 1)
            {
                // Enum.TryParse also accepts numbers that are not defined members, so an unknown
                // nibble still adds an entry whose key is the bare number.
                if (Enum.TryParse<DeviceTypeByConnectionForAronScheme>(deviceTypeByConnectionInt.ToString(),
                    out var deviceTypeByConnectionAron))
                {
                    deviceComposition.Add(GetLocalizedString(deviceTypeByConnectionAron.ToString()));
                }
            }
            else
            {
                if (Enum.TryParse<DeviceTypeByConnection>(deviceTypeByConnectionInt.ToString(),
                    out var deviceTypeByConnection))
                {
                    deviceComposition.Add(GetLocalizedString(deviceTypeByConnection.ToString()));
                    deviceModelInfo = GetDeviceModelInfo(deviceModel, deviceTypeByConnection);
                }
            }

            // From here bit walks a fixed layout: bits 0-3 connection type, bit 4 skipped, bit 5
            // SPLT, bit 6 energy clearing, bit 7 skipped, bits 8-11 the optical port and three
            // RS-485 ports.
            bit += uSizeModel;
            const byte sizeGsmModem = 1;
            bit += sizeGsmModem;
            const byte sizeSplt = 1; //Работа на канале СПЛТ
            var spltParameter = GetBitValue(deviceModel, bit);
            bit += sizeSplt;
            const byte sizeParameterClearingEnergies = 1; //Разрешение обнуления долговременных массивов с полной энергией

            const byte sizePortParameters = 1;
            // A set bit 6 selects "ClearingEnergiesProhibited", a clear one
            // "ClearingEnergiesAllowed"; for 0x1345 bit 6 is set and bit 5 (SPLT) is clear.
            var parameterClearingEnergiesValue = GetLocalizedString(((deviceModel & (uint)Math.Pow(2, bit)) >> bit) == 1 ? "ClearingEnergiesProhibited" //запрет
                                                                                                                : "ClearingEnergiesAllowed");
            bit += sizeParameterClearingEnergies;
            // The clearing text is always computed but appended only in the non-Aron layout.
            if (parametrValue != 1)
            {
                deviceComposition.Add(parameterClearingEnergiesValue);
            }

            bit += sizePortParameters;
            var availablePorts = new HashSet<Port>();
            // Each port bit both adds a label to the description and records the port in
            // availablePorts; for 0x1345 bits 8 and 9 are set, giving Opto and Com1.
            if (((deviceModel & (uint)Math.Pow(2, bit)) >> bit) == 1)
            {
                deviceComposition.Add(GetLocalizedString("Opto"));
                 availablePorts.Add(Port.Opto);
            }

            bit++; // RS-485_1

            if (((deviceModel & (uint)Math.Pow(2, bit)) >> bit) == 1)
            {
                deviceComposition.Add("Com1");
                availablePorts.Add(Port.Com1);
            }

            bit++; // RS-485_2

            if (((deviceModel & (uint)Math.Pow(2, bit)) >> bit) == 1)
            {
                deviceComposition.Add("Com2");
                availablePorts.Add(Port.Com2);
            }

            bit++; // RS-485_3
            if (((deviceModel & (uint)Math.Pow(2, bit)) >> bit) == 1)
            {
                deviceComposition.Add("Com3");
                availablePorts.Add(Port.Com3);
            }
            bit++;

            // The R10 flag comes from fixed bit 17, outside the walked layout.
            var r10ParametrValue = GetBitValue(deviceModel, 17);
            // Only relays flagged true are appended, using the localized name or the key itself
            // when localization returns null; for 0x1345 bit 12 is set, so SIGNALRELAY1 is listed.
            if (deviceModelInfo.Any())
            {
                var deviceRelays = deviceModelInfo.Where(w => w.Value)
                    .ToList();
                foreach (var kv in deviceRelays)
                {
                    string keyValue = GetLocalizedString(kv.Key) ?? kv.Key;
                    deviceComposition.Add(keyValue);
                }
            }
            // The description joins every item with ";", e.g. "(1345);type
            // 5;prohibited;Opto;Com1;SIGNALRELAY1" in localized form, and the flags dictionary
            // stores the Aron, SPLT and R10 bits alongside it.
            _deviceModel = new DeviceModel(deviceModelInfo, availablePorts, String.Join(";", deviceComposition),
                                           new Dictionary<ModelAdditionalInfo, bool>
                                           {
                                               {ModelAdditionalInfo.Aron, parametrValue == 1},
                                               {ModelAdditionalInfo.Splt, spltParameter == 1},
                                               {ModelAdditionalInfo.R10, r10ParametrValue == 1},
                                           });


            return _deviceModel.ModelDescr;
        }

        /// <summary>
        /// Builds a five-entry map from relay name to presence using bits 12-15 of the model word,
        /// bit 12 being relay 1 and bit 15 relay 4.
        /// </summary>
        private Dictionary<string, bool> GetDeviceModelInfo(uint modelInfo, DeviceTypeByConnection deviceTypeByConnection)
        {
            var modelRelayInfo = new Dictionary<string, bool>();

            var relay = (modelInfo >> 12) & 0b1111;
            int bitShift = 0;
            var relay1 = (relay >> bitShift) & 0b1;
            var relay2 = (relay >> ++bitShift) & 0b1;
            var relay3 = (relay >> ++bitShift) & 0b1;
            var relay4 = (relay >> ++bitShift) & 0b1;

            // For these four connection types bit 15 means LOADRELAY1 and SIGNALRELAY4 is reported
            // absent; for every other type bit 15 means SIGNALRELAY4 and LOADRELAY1 is absent.
            if (deviceTypeByConnection == STO.DeviceTypeByConnection.mod_230_5_80_16
                || deviceTypeByConnection == STO.DeviceTypeByConnection.mod_230_5_100_10
                || deviceTypeByConnection == STO.DeviceTypeByConnection.mod_230_5_60_35
                || deviceTypeByConnection == STO.DeviceTypeByConnection.mod_230_5_100_16)
            {
                modelRelayInfo.Add(RelaySignal.LOADRELAY1.ToString(), relay4 == 1);
                modelRelayInfo.Add(RelaySignal.SIGNALRELAY4.ToString(), false);
            }
            else
            {
                modelRelayInfo.Add(RelaySignal.SIGNALRELAY4.ToString(), relay4 == 1);
                modelRelayInfo.Add(RelaySignal.LOADRELAY1.ToString(), false);
            }

            // Bits 12-14 map to signal relays 1-3 for every type; each of the five keys is added
            // once, so Add cannot collide.
            modelRelayInfo.Add(RelaySignal.SIGNALRELAY1.ToString(), relay1 == 1);
            modelRelayInfo.Add(RelaySignal.SIGNALRELAY2.ToString(), relay2 == 1);
            modelRelayInfo.Add(RelaySignal.SIGNALRELAY3.ToString(), relay3 == 1);

            return modelRelayInfo;
        }

        /// <summary>
        /// Applies a JSON list of relay/event pairs by writing a register monitor threshold and a
        /// disconnection event filter for every relay the model reports. Validation failures log
        /// and return false; a null value, a null DTO, an empty relay list or a failed write end in
        /// UnsupportedDataException.
        /// </summary>
        private async Task<bool> WriteMonitorEventFilter(object? value, CancellationToken cancellationToken = default)
        {
            var res = false;
            string valueJson = value?.ToString();
            if (valueJson != null)
            {
                MonitorEventsReactionDTO monitorEventReaction = JsonSerializer.Deserialize<MonitorEventsReactionDTO>(valueJson);

                if (monitorEventReaction != null)
                {
                    List <MonitorEventsReaction> monitors = monitorEventReaction.MonitorEventsReaction.ToList();
                    // The model is decoded only when nothing is cached, because GetAvailableDios
                    // depends on it.
                    if (_deviceModel == null)
                        await ReadDeviceModel(cancellationToken, true);
                    IEnumerable<string> relayAvailability = _deviceModel?.GetAvailableDios();

                    if (relayAvailability == null)
                    {
                        _runtime.LogError("Нет доступных реле");
                        return false;
                    }
                    // Event values are matched by their string form against MonitorEventInternal
                    // before any write, so one unknown event rejects the whole request.
                    var uncorrectEvents = monitors
                        .SelectMany(s => s.MonitorEventTypes)
                        .Distinct()
                        .Where(w => Enum.TryParse<MonitorEventInternal>(w.ToString(), out var it) == false);
                    if (uncorrectEvents.Any())
                    {
                        _runtime.LogError("Недоступны события регистр монитора " + String.Join(",", uncorrectEvents));
                        return false;
                    }

                    // This projection is lazy and re-runs on each enumeration; the relay name
                    // comes from the GetRelayStateName overload matching the type of Relay, and an
                    // unmapped value yields an empty string.
                    var monitorsInternal = monitors.Select(s => new
                                                {
                                                    RelayTypeInternal = GetRelayStateName(s.Relay),
                                                    s.Relay,
                                                    MonitorEventTypesInternal = s.MonitorEventTypes.Select(a => Enum.Parse<MonitorEventInternal>(a.ToString()))
                                                });
                    // Any requested relay missing from the model's list rejects the request before
                    // anything is written.
                    var unavailableRelays = monitorsInternal.Where(w => relayAvailability.Contains(w.RelayTypeInternal) == false);
                    if (unavailableRelays.Any())
                    {
                        _runtime.LogError(string.Format(GetLocalizedString("Log_RelaysUnavailable"),
                                                        String.Join(',', unavailableRelays.Select(s => GetLocalizedString(s.RelayTypeInternal)))));
                        return false;
                    }

                    // Every available relay is written, including relays absent from the request,
                    // which receive the default threshold and filter pair.
                    foreach (var availableRelay in relayAvailability)
                    {
                        // res is cleared on each pass, so it ends true only if both writes
                        // succeeded for every relay; a failed write breaks out with res false.
                        res = false;
                        UInt32 filterEvent = 0;
                        byte eventFilter = 0;
                        // If the request names a relay more than once, only its first entry is
                        // used.
                        var thresholdParameters = monitorsInternal.FirstOrDefault(f => f.RelayTypeInternal == availableRelay);
                        if (thresholdParameters == null)
                        {
                            // A missing entry or an empty event list gives threshold 0x80000000
                            // and filter 0; otherwise threshold 0 and the events OR-ed into one
                            // byte, e.g. members valued 1 and 4 give 5.
                            filterEvent = 0b1000_0000__0000_0000__0000_0000__0000_0000;
                            eventFilter = 0b0000_0000;
                        }
                        else if (thresholdParameters.MonitorEventTypesInternal.Any())
                        {
                            filterEvent = 0b0000_0000__0000_0000__0000_0000__0000_0000;
                            eventFilter = (byte)thresholdParameters.MonitorEventTypesInternal.Aggregate((i, t) => i | t);
                        }
                        else
                        {
                            filterEvent = 0b1000_0000__0000_0000__0000_0000__0000_0000;
                            eventFilter = 0b0000_0000;
                        }
                        // The threshold goes first as a one-element object array, then the filter
                        // byte; state names append the relay name, e.g.
                        // "ST_EVENTS_FILTER_DISCONNECTION_SIGNALRELAY1".
                        if (await WriteState("ST_REGISTER_MONITOR_THRESOLDS_" + availableRelay, new object[] { filterEvent }, cancellationToken) == false)
                        {
                            break;
                        }
                        if (await WriteState("ST_EVENTS_FILTER_DISCONNECTION_"+availableRelay, eventFilter, cancellationToken) == false)
                        {
                            break;
                        }
                        res = true;
                    }
                }
            }

            if (res)
            {
                return true;
            }
            // Placed after the loop so every non-validation failure ends in one logged
            // UnsupportedDataException naming ST_EVENTS_FILTER.
            string logMessage = string.Format(GetLocalizedString("Log_WriteError"), "ST_EVENTS_FILTER", "");
            _runtime.LogError(logMessage);
            throw new UnsupportedDataException(logMessage);
        }


        /// <summary>
        /// Функция возвращает имя реле по указанному типу реле
        /// </summary>
        /// <param name="relay">Имя реле</param>
        private string GetRelayStateName(RelayType relay)
        {
            // Each listed RelayType maps to its own member name; any other value yields an empty
            // string instead of throwing.
            return relay switch
            {
                RelayType.LOADRELAY1 => RelayType.LOADRELAY1.ToString(),
                RelayType.SIGNALRELAY1 => RelayType.SIGNALRELAY1.ToString(),
                RelayType.SIGNALRELAY2 => RelayType.SIGNALRELAY2.ToString(),
                RelayType.SIGNALRELAY3 => RelayType.SIGNALRELAY3.ToString(),
                RelayType.SIGNALRELAY4 => RelayType.SIGNALRELAY4.ToString(),
                _ => string.Empty
            };
        }

        /// <summary>
        /// Функция возвращает имя реле по указанному типу реле
        /// </summary>
        /// <param name="relay">Имя реле</param>
        private string GetRelayStateName(RelaySignalType relay)
        {
            // Only the four signal relays are mapped to their names; any other value yields an
            // empty string.
            return relay switch
            {
                RelaySignalType.SIGNALRELAY1 => RelaySignalType.SIGNALRELAY1.ToString(),
                RelaySignalType.SIGNALRELAY2 => RelaySignalType.SIGNALRELAY2.ToString(),
                RelaySignalType.SIGNALRELAY3 => RelaySignalType.SIGNALRELAY3.ToString(),
                RelaySignalType.SIGNALRELAY4 => RelaySignalType.SIGNALRELAY4.ToString(),
                _ => string.Empty
            };
        }

        /// <summary>
        /// Функция возвращает тип реле, по указанному имени реле
        /// </summary>
        /// <param name="relay">Имя реле</param>
        /// <exception cref="UnsupportedDataException"></exception>
        private RelayType GetRelayStateName(string relay)
        {
            // Inverse mapping by exact, case-sensitive name; anything else, null included, falls
            // to default and is logged and thrown.
            switch (relay)
            {
                case "LOADRELAY1":
                    return RelayType.LOADRELAY1;
                case "SIGNALRELAY1":
                    return RelayType.SIGNALRELAY1;
                case "SIGNALRELAY2":
                    return RelayType.SIGNALRELAY2;
                case "SIGNALRELAY3":
                    return RelayType.SIGNALRELAY3;
                case "SIGNALRELAY4":
                    return RelayType.SIGNALRELAY4;
                default:
                    var logMessage = string.Format(GetLocalizedString("Log_RelayTypeUndefined"), relay);
                    _runtime.LogError(logMessage);
                    throw new UnsupportedDataException(logMessage);
            }
        }
        
        /// <summary>
        /// Считывает текущую дату и время на устройстве.
        /// </summary>
        private async Task<string> ReadCurrentDeviceClockUtc(bool utc, CancellationToken cancellationToken = default)
        {
            // The returned text is whatever ToString() gives for the value ReadCurrentDeviceClock
            // returns.
            var deviceDateTime = await ReadCurrentDeviceClock(cancellationToken);
            return deviceDateTime.ToString();
        }
    }
}
