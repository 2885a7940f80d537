/*
 * Runs one-shot operations on a DLMS meter: counter and level resets, seal crimping,
 * magnetic-field clearing, initiative-flag clearing, arbitrator and register-monitor resets,
 * signal and load relay control, and limiter and threshold writes. Most public operations take the
 * same path. They check cancellation, look up a fixed symbol through
 * _mapPocess.GetDlmsBySymbolObject, and throw UnsupportedDataException when the map lacks it. They
 * then pass the entry's logical name, index, class, value and data type to _dlms.DlmsMethod or
 * _dlms.DlmsWrite. The map therefore supplies both the object address and, in most cases, the
 * payload. The relay paths first consult the device model or the telemetry mode read from the
 * meter, and refuse with CommandCantBeExecutedException when the meter state does not allow the
 * operation. The clock helpers read the device time and time zone to build a time offset.
 */
using System;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Cloud.Primitives.Exchange.Commands;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Cloud.Primitives.Exchange.LimitersAndThresholds;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process;
using Gurux.DLMS;
using Gurux.DLMS.Authentication;
using Gurux.DLMS.Enums;
using static Oblatia.Hes.Exchanger.Core.Abstractions.RuntimeLogExtension;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore
{
    public partial class DlmsDeviceComm
    {
        #region Функции сброса

        /// <summary>
        /// Выполнить сброс (дискретов) счетчиков нарушений
        /// </summary>
        /// <param name="counterSymbols"></param>
        /// <returns></returns>
        public async Task<bool> FUNC_VIOLATION_COUNTERS_RESET(ViolationCountersDTO counterSymbols, CancellationToken ct)
        {
            // Cancellation is checked once, before any device traffic; the DLMS calls in the loop
            // below are not given the token.
            ct.ThrowIfCancellationRequested();

            // An empty selection is reported as false with a logged error, not as an exception,
            // and nothing is sent to the meter.
            if(!counterSymbols.ViolationCounters.Any())
            {
                _runtime.LogError("Для выполнения метода FUNC_VIOLATION_COUNTERS_RESET необходимо выбрать счетчики нарушений");
                return false;
            }

            bool operationRes = true;

            string symbol;

            foreach (var c in counterSymbols.ViolationCounters)
            {
                // Each counter maps to a fixed map symbol. Any other enum value throws mid-loop,
                // so counters earlier in the list may already have been reset on the meter when
                // the exception surfaces.
                switch (c)
                {
                    case ViolationCounter.DeviationsDuration:
                        symbol = "METHOD_DEVIATIONS_DURATION";
                        break;
                    case ViolationCounter.DeviationsCount:
                        symbol = "METHOD_DEVIATIONS_COUNT";
                        break;
                    default:
                        throw new UnsupportedDataException($"Метод для {c} не поддерживается");
                }

                // A missing map entry also throws inside the loop, with the same effect on
                // counters already processed.
                bool isSuccess = _mapPocess.GetDlmsBySymbolObject(symbol, out MapObject map);

                if (!isSuccess)
                {
                    throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_UnsupportedObject"), symbol)); /*Объект {symbol} не фигурирует в карте*/
                }

                MapObject.DlmsObject objInfo = map.DlmsObjectInfo;

                // The map entry's Value is the argument passed to the method, so an entry without
                // a value is treated as unsupported configuration.
                if (objInfo.Value == null)
                {
                    throw new UnsupportedDataException($"Значение метода {symbol} не может быть пустым");
                }

                isSuccess = await _dlms.DlmsMethod(objInfo.LogicalName, objInfo.Index, objInfo.ObjectClass, objInfo.Value, objInfo.DataType);

                // A failed invocation does not stop the loop. With [DeviationsDuration,
                // DeviationsCount], where the first fails and the second succeeds, both are
                // attempted, one error is logged and the result is false.
                if(!isSuccess)
                {
                    _runtime.LogError($"Метод {symbol} (объект {objInfo.LogicalName}) выполнен неуспешно");

                    operationRes &= isSuccess;
                }
            }

            return operationRes;
        }

        /// <summary>
        /// Выполнить сброс токовых уровней
        /// </summary>
        /// <returns></returns>
        public async Task<bool> FUNC_CURRENT_CAPTURE(
            CancellationToken cancellationToken = default)
        {
            // Invokes the mapped method with the map's Value as its argument and returns the
            // device result unchanged.
            cancellationToken.ThrowIfCancellationRequested();

            var symbolTransition = "METHOD_CURRENT_CAPTURE";

            if (!_mapPocess.GetDlmsBySymbolObject(symbolTransition, out MapObject operationObj))
            {
                throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_UnsupportedObject"), symbolTransition));
            }

            MapObject.DlmsObject objInfo = operationObj.DlmsObjectInfo;

            if (objInfo.Value == null)
            {
                // Unlike the counter reset, a null map value here surfaces as
                // ArgumentNullException, with no parameter name.
                throw new ArgumentNullException();
            }

            return await _dlms.DlmsMethod(objInfo.LogicalName, objInfo.Index, objInfo.ObjectClass, objInfo.Value, objInfo.DataType);
        }

        /// <summary>
        /// Обжать электронные пломбы
        /// </summary>
        /// <returns></returns>
        public async Task<bool> FUNC_CRIMP_ELECTRONIC_SEALS(CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var symbol = "METHOD_CRIMP_ELECTRONIC_SEALS";

            if (!_mapPocess.GetDlmsBySymbolObject(symbol, out MapObject operationObj))
            {
                throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_UnsupportedObject"), symbol));
            }

            MapObject.DlmsObject objInfo = operationObj.DlmsObjectInfo;

            if (objInfo.Value == null)
            {
                throw new ArgumentNullException();
            }

            // Crimping is a write of the configured value to the mapped attribute, not a method
            // invocation, even though the symbol starts with METHOD_.
            return await _dlms.DlmsWrite(objInfo.LogicalName, objInfo.Index, objInfo.ObjectClass, objInfo.Value, objInfo.DataType);
        }

        /// <summary>
        /// Отложенное обжатие элеектронных пломб
        /// </summary>
        /// <returns></returns>
        public async Task<bool> FUNC_DELAYED_CRIMP_ELECTRONIC_SEALS(
            CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var symbolTransition = "METHOD_DELAYED_CRIMP_ELECTRONIC_SEALS";

            if (!_mapPocess.GetDlmsBySymbolObject(symbolTransition, out MapObject operationObj))
            {
                throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_UnsupportedObject"), symbolTransition));
            }

            MapObject.DlmsObject objInfo = operationObj.DlmsObjectInfo;

            if (objInfo.Value == null)
            {
                throw new ArgumentNullException();
            }

            // Same shape as immediate crimping: the map's Value is written, so only the map entry
            // distinguishes the two operations.
            return await _dlms.DlmsWrite(objInfo.LogicalName, objInfo.Index, objInfo.ObjectClass, objInfo.Value, objInfo.DataType);
        }

        /// <summary>
        /// Снятие с магнитного поля
        /// </summary>
        /// <returns></returns>
        public async Task<bool> FUNC_CLEARING_MAGNETIC_FIELD(
            CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var symbolTransition = "METHOD_CLEARING_MAGNETIC_FIELD";

            if (!_mapPocess.GetDlmsBySymbolObject(symbolTransition, out MapObject operationObj))
            {
                throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_UnsupportedObject"), symbolTransition));
            }

            MapObject.DlmsObject objInfo = operationObj.DlmsObjectInfo;

            if (objInfo.Value == null)
            {
                throw new ArgumentNullException();
            }

            // Also an attribute write of the map's Value, returning the device's success flag.
            return await _dlms.DlmsWrite(objInfo.LogicalName, objInfo.Index, objInfo.ObjectClass, objInfo.Value, objInfo.DataType);
        }

        /// <summary>
        /// Снять флаги событий инициативной информации
        /// </summary>
        /// <param name="messages"></param>
        /// <returns></returns>
        public async Task<bool> FUNC_RESET_INITIATIVE_OTPUT_MESSAGES(
            InitiativeOutputMessagesDTO messages,
            CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var symbolTransition = "METHOD_RESET_INITIATIVE_OTPUT_MESSAGES";

            if (!_mapPocess.GetDlmsBySymbolObject(symbolTransition, out MapObject operationObj))
            {
                throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_UnsupportedObject"), symbolTransition));
            }

            // Bit mask written to the meter, with one bit per message state to clear.
            uint requestValue = 0;

            foreach (var v in messages.Messages)
            {
                // Messages are matched by name against InitiativeOutputCurrentState; a name not
                // defined there contributes no bit and is skipped without a log.
                if (Enum.IsDefined(typeof(InitiativeOutputCurrentState), v.ToString()) && Enum.TryParse<InitiativeOutputCurrentState>(v.ToString(), out var targetState))
                {
                    byte targetNumber = (byte)targetState;
                    // The enum's numeric value is the bit position. States with values 0 and 3
                    // give 1 + 8 = 9.
                    requestValue += (uint)(1 << targetNumber);
                }
            }

            // Zero means either an empty list or only unmatched names; this is logged and returned
            // as false with no device write.
            if (requestValue == 0)
            {
                _runtime.LogError(string.Format(GetLocalizedString("Log_MethodMustNotEmptyValue"), "FUNC_RESET_INITIATIVE_OTPUT_MESSAGES")); //Перед выполнением метода FUNC_RESET_INITIATIVE_OTPUT_MESSAGES необходимо указать сбрасываемые флаги
                return false;
            }

            MapObject.DlmsObject objInfo = operationObj.DlmsObjectInfo;
            // The payload is the computed mask, not the map's Value, so the map entry needs no
            // value here.
            return await _dlms.DlmsWrite(objInfo.LogicalName, objInfo.Index, objInfo.ObjectClass, requestValue, objInfo.DataType);
        }

        /// <summary>
        /// Сбросить накопительный блок
        /// </summary>
        /// <returns></returns>
        public async Task<bool> FUNC_RESET_SAVINGS_BLOCK(
            CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // The lookup key uses the FUNC_ prefix, matching the method name, so the map must
            // contain exactly FUNC_RESET_SAVINGS_BLOCK.
            var symbol = "FUNC_RESET_SAVINGS_BLOCK";

            if (!_mapPocess.GetDlmsBySymbolObject(symbol, out MapObject operationObj))
            {
                throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_UnsupportedObject"), symbol));
            }

            MapObject.DlmsObject objInfo = operationObj.DlmsObjectInfo;

            if (objInfo.Value == null)
            {
                throw new ArgumentNullException();
            }

            return await _dlms.DlmsWrite(objInfo.LogicalName, objInfo.Index, objInfo.ObjectClass, objInfo.Value, objInfo.DataType);
        }

        /// <summary>
        /// Рассчитать сдвиг времени между датчиком и сервером
        /// </summary>
        /// <returns>Секунды, добавляемые к обменной времени</returns>
        private async Task<int> CalcTimeShift(CancellationToken cancellationToken = default)
        {
            // Server local time taken before the device read, used both as the reference point and
            // to time the read itself.
            DateTime timeStartRead = DateTime.Now;
            var timeDevice = await ReadCurrentDeviceClockOffset(true, cancellationToken);
            // Half the round trip, in whole seconds, estimates the delay before the device sampled
            // its clock. The int cast applies to TotalSeconds before the integer division, so 3.9
            // s gives 3 / 2 = 1.
            int timePercent = (int)(DateTime.Now - timeStartRead).TotalSeconds / 2;
            // Compares the offset's DateTime (its clock reading without the offset) with the
            // server start time. Example: start 12:00:00, a 4 s read and a device reading of
            // 12:00:10 give -(10 - 2) = -8.
            return -((int)(timeDevice.DateTime - timeStartRead).TotalSeconds - timePercent);
        }

        /// <summary>
        /// Сброс угла наклона
        /// </summary>
        /// <returns></returns>
        public async Task<bool> FUNC_TILT_SENSOR_ANGEL_LIMIT_RESET(
            CancellationToken cancellationToken = default)
        {
            // Invokes the mapped method with the map's Value as its argument.
            cancellationToken.ThrowIfCancellationRequested();

            var symbolTransition = "METHOD_TILT_SENSOR_ANGEL_LIMIT_RESET";

            if (!_mapPocess.GetDlmsBySymbolObject(symbolTransition, out MapObject operationObj))
            {
                throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_UnsupportedObject"), symbolTransition));
            }

            MapObject.DlmsObject objInfo = operationObj.DlmsObjectInfo;

            if (objInfo.Value == null)
            {
                throw new ArgumentNullException();
            }

            return await _dlms.DlmsMethod(objInfo.LogicalName, objInfo.Index, objInfo.ObjectClass, objInfo.Value, objInfo.DataType);
        }

        #endregion

        #region DIO функции

        /// <summary>
        /// Сбросить арбитратор
        /// </summary>
        /// <returns></returns>
        public async Task<bool> FUNC_RESET_ARBITRATOR(
            RelayType relay,
            CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // The relay enum name is upper-cased and appended, so each relay needs its own
            // METHOD_RESET_ARBITRATOR_ entry in the map.
            var symbolTransition = "METHOD_RESET_ARBITRATOR_" + relay.ToString().ToUpper();

            if (!_mapPocess.GetDlmsBySymbolObject(symbolTransition, out var dlmsObject))
            {
                throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_UnsupportedObject"), symbolTransition));
            }

            var obj = dlmsObject.DlmsObjectInfo;
            // The method argument is the string form of the map value, not the raw value used by
            // the other resets.
            var methodVal = obj.Value?.ToString();

            if (methodVal == null)
            {
                throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_MethodMustNotEmptyValue"), symbolTransition));
            }

            // The map is validated before the device is queried. If CheckDio rejects the relay
            // state, its message is logged and thrown, and no method is invoked.
            var checkResult = await CheckDio(GetRelayStateName(relay), cancellationToken);
            if (!checkResult.check)
            {
                _runtime.LogError(checkResult.mes);
                throw new CommandCantBeExecutedException(checkResult.mes);
            }

            return await _dlms.DlmsMethod(obj.LogicalName, obj.Index, obj.ObjectClass, methodVal, obj.DataType);

        }

        /// <summary>
        /// Сбросить монитор событий
        /// </summary>
        /// <returns></returns>
        public async Task<bool> FUNC_REGISTER_MONITOR_EVENTS_RESET(
            CancellationToken cancellationToken = default)
        {
            // The same argument structure, a byte and a bit string, is sent to every relay's
            // arbitrator.
            GXStructure methodVal = new GXStructure() {(byte) 0x08, new GXBitString("00") };

            cancellationToken.ThrowIfCancellationRequested();

            var relayes = await GetAvailableDios(cancellationToken);
            // A null or empty relay list is a hard failure, since there would be no arbitrator to
            // reset.
            if (relayes == null || !relayes.Any())
            {
                var mes = GetLocalizedString("Log_NoRelaysAvailable");
                _runtime.LogError(mes);
                throw new CommandCantBeExecutedException(mes);
            }

            foreach (var relay in relayes)
            {
                // The arbitrator is the first map object whose symbol contains ST_ARBITRATOR_ plus
                // the relay name. The call then combines that object's logical name with the
                // register-monitor entry's index, class and data type.
                var objArb = _mapPocess.MapObjects.FirstOrDefault(w => w.Symbol.Contains("ST_ARBITRATOR_" + relay.ToUpper()));
                // Looked up again on each iteration; either lookup failing throws before this
                // relay is touched.
                var registerMonitor = _mapPocess.GetDlmsBySymbolObject("METHOD_REGISTER_MONITOR_EVENTS_RESET", out var symbol);
                if (!registerMonitor || objArb == null)
                {
                    throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_UnsupportedObject"), "METHOD_REGISTER_MONITOR_EVENTS_RESET"));
                }
                var obj = symbol.DlmsObjectInfo;
                var res = await _dlms.DlmsMethod(
                    objArb.DlmsObjectInfo.LogicalName,
                    obj.Index,
                    obj.ObjectClass,
                    methodVal,
                    obj.DataType);

                // The first failed relay stops the loop and returns false, and relays already
                // processed stay reset.
                if (!res)
                {
                    _runtime.LogError(string.Format(GetLocalizedString("Log_MethodError"), GetLocalizedString("OPERATION_FUNC_REGISTER_MONITOR_EVENTS_RESET"), GetLocalizedString(relay.ToUpper())));
                    return res;
                }
            }

            return true;
        }

        /// <summary>
        /// получение списка доступных реле в устройстве
        /// </summary>
        /// <returns></returns>
        public async Task<string[]> GetAvailableDios(CancellationToken ct)
        {
            // The device model is read lazily on first use; if it is still null afterwards the
            // call throws instead of returning an empty list.
            if (_deviceModel == null)
            {
                await ReadDeviceModel(ct);
            }

            if (_deviceModel != null)
            {
                return _deviceModel.GetAvailableDios().ToArray();
            }
            else
                throw new CommandCantBeExecutedException(GetLocalizedString("Log_DeviceModelReadError"));
        }

        /// <summary>
        /// Drives a signal relay only when the meter's telemetry mode allows the requested
        /// operation. A CONTACTS operation needs Mode1 and writes the value from
        /// CheckTelemetryDiscreteOutput. Any other operation needs Mode3 and invokes the method on
        /// methodArg's logical name, with objectMethod's index, class, value and data type. The
        /// method only returns device results; every path that does not reach the device ends in a
        /// logged CommandCantBeExecutedException.
        /// </summary>
        private async Task<bool> SignalRelayControl(string stateName, string relayOperation, MapObject objectMethod, MapObject methodArg, CancellationToken ct = default)
        {
            // ST_DIO_SIGNALRELAY1 yields SIGNALRELAY1 and the telemetry symbol
            // ST_SIGNALRELAY1_TELEMETRY_MODE.
            var relayName = stateName.Replace("ST_DIO_", ""); //ST_DIO_SIGNALRELAY1
            var realyNameLocal = GetLocalizedString(relayName);
            var telemetryModeName = "ST_" + relayName + "_TELEMETRY_MODE";
            RelaySignalOperationDTO? mode = null;
            var mes = string.Format(GetLocalizedString("log_RelaySignalMode"), realyNameLocal);
            try
            {
                mode = await ReadTelemetryMode(telemetryModeName, ct);
            }
            catch (Gurux.DLMS.GXDLMSException gex)
            {
                // For codes 1 and 4, when NotCheckModel() allows it, a mode matching the requested
                // operation is assumed so the checks below pass. Otherwise mode stays null and the
                // operation is refused further down.
                if (gex.ErrorCode == 1 || gex.ErrorCode == 4)
                {
                    // 1 - не найден обьект, 4 - нет доступа
                    if (NotCheckModel())
                    {
                        mode = new RelaySignalOperationDTO(
                            relayOperation.Contains("CONTACTS") ? RelaySignalOperation_Mode.Mode1 : RelaySignalOperation_Mode.Mode3,
                            RelaySignalOperation_TelemetryType.Unknown);
                    }
                }
                else
                    mes += $"{mes}: {GetLocalizedString(gex.ErrorCode.ToString())} ({gex.ErrorCode})";
            }
            catch (OperationCanceledException)
            {
                // Cancellation propagates unchanged instead of being wrapped by the catch-all
                // below.
                throw;
            }
            catch
            {
                // Any other read failure is wrapped in CommandCantBeExecutedException.
                throw new CommandCantBeExecutedException(string.Format(GetLocalizedString("Log_MethodError"), realyNameLocal, mes));
            }

            // Text built in the catch blocks is dropped here; from this point an empty mes means
            // no specific refusal reason has been found yet.
            mes = string.Empty;
            RelaySignalOperationDTO? rsod = null;
            if (mode != null) rsod = mode;
            else
            {
                string? resParam = mode == null ? null : mode.ToString(); ;
                if (resParam != null)
                    rsod = JsonSerializer.Deserialize<RelaySignalOperationDTO>(resParam);
            }

            if (rsod != null)
            {
                var telemetryMode = rsod.Mode;

                // The operation kind is decided by a substring test on the operation name.
                if (relayOperation.Contains("CONTACTS"))
                {
                    if (telemetryMode == RelaySignalOperation_Mode.Mode1)
                    {
                        // зачем-то еще разок проверим телеметрию
                        var checkTelemetry = await CheckTelemetryDiscreteOutput(stateName, objectMethod);
                        if (checkTelemetry.isSuccess)
                        {
                            var objInfo = objectMethod.DlmsObjectInfo;
                            // The written value is the string returned by
                            // CheckTelemetryDiscreteOutput, not the map's raw Value.
                            return await _dlms.DlmsWrite(objInfo.LogicalName, objInfo.Index, objInfo.ObjectClass, checkTelemetry.result, objInfo.DataType);
                        }
                        else
                        {
                            mes = checkTelemetry.result;
                        }
                    }
                }
                else
                {
                    if (telemetryMode == RelaySignalOperation_Mode.Mode3)
                    {
                        // A Mode3 relay still needs a map value to invoke with; without one, the
                        // refusal names the missing object class.
                        if (objectMethod.DlmsObjectInfo.Value != null)
                        {
                            return await _dlms.DlmsMethod(
                                methodArg.DlmsObjectInfo.LogicalName,
                                objectMethod.DlmsObjectInfo.Index,
                                objectMethod.DlmsObjectInfo.ObjectClass,
                                objectMethod.DlmsObjectInfo.Value,
                                objectMethod.DlmsObjectInfo.DataType);
                        }
                        else if (string.IsNullOrWhiteSpace(mes))
                        {
                            // обьект из карты может быть не обязательным. поэтому я его не кидаю в активный список, но если что-то где-то ищет по нему, нужно лог выдать
                            mes = $"Для управления реле {realyNameLocal} не указано значение объекта {objectMethod.DlmsObjectInfo.ObjectClass} в карте";
                        }

                    }
                }

                // Reached when the mode was read but does not permit the operation, so the message
                // names both the mode and the operation.
                if (string.IsNullOrWhiteSpace(mes))
                    mes = string.Format(GetLocalizedString("Log_RelayOperationInModeProhibeted"), GetLocalizedString(telemetryMode.ToString()), GetLocalizedString(relayOperation), realyNameLocal);
            }
            // Reached when no mode could be obtained at all.
            if (string.IsNullOrWhiteSpace(mes))
                mes = "Не удалось получить настройку режима телеметрии " + telemetryModeName + " для управления реле " + realyNameLocal;

            _runtime.LogError(mes);
            throw new CommandCantBeExecutedException(mes);
        }

        /// <summary>
        /// Unlike signal relays, no telemetry mode is checked. The method is invoked on methodArg's
        /// logical name whenever objectMethod has a value, otherwise the call throws.
        /// </summary>
        private async Task<bool> LoadRelayControl(string stateName, string relayOperation, MapObject objectMethod, MapObject methodArg, CancellationToken ct = default)
        {
            var b = GetLocalizedString("Log_RelayPositionSwith"); //ни замыкания, ни размыкания реле не было
            // ST_ is stripped and the remainder localised for the error message only.
            var operation = GetLocalizedString(stateName.Replace("ST_", ""));

            if (objectMethod.DlmsObjectInfo.Value != null)
            {
                return await _dlms.DlmsMethod(
                    methodArg.DlmsObjectInfo.LogicalName,
                    objectMethod.DlmsObjectInfo.Index,
                    objectMethod.DlmsObjectInfo.ObjectClass,
                    objectMethod.DlmsObjectInfo.Value,
                    objectMethod.DlmsObjectInfo.DataType);
            }
            else
                throw new CommandCantBeExecutedException(string.Format(GetLocalizedString("Log_MethodError"), operation, b));
        }

        /// <summary>
        /// Yields the map value as a string for a signal-relay write, or false with a reason.
        /// Success requires a relay number in the state name, a byte-parseable ST_DISCRETE_OUTPUT
        /// reading and a byte-parseable map value.
        /// </summary>
        private async Task<(bool isSuccess, string result)> CheckTelemetryDiscreteOutput(string stateName, MapObject operationObj)
        {

            string mes = "";

            // ST_DIO_SIGNALRELAY1 gives 1. A state name shorter than the prefix makes Substring
            // throw instead of reaching the else branch.
            if (
                byte.TryParse(stateName.Substring("ST_DIO_SIGNALRELAY".Length), out var cRelay)
                )
            {

                var val = await ReadStateDlms("ST_DISCRETE_OUTPUT");

                if (val != null && byte.TryParse(val!.ToString(), out var outputState)
                    && operationObj.DlmsObjectInfo.Value != null && byte.TryParse(operationObj.DlmsObjectInfo.Value.ToString(), out var opeVal)
                    )
                {
                    // The map value goes through byte parsing, so "01" is returned as "1".
                    return (true, opeVal.ToString());
                }
                else
                {
                    mes = $"При чтении состояния дискретного выхода получено некорректное значение {val}";
                }
            }
            else
            {
                mes = "Не удалось получить номер РС " + stateName;
            }

            return (false, mes);
        }

        #endregion

        #region ЛИМИТЫ И ПОРОГИ
        /// <summary>
        /// Прочитать текущее время устройства, при необходимости с учетом часового пояса
        /// </summary>
        /// <returns>Время устройства</returns>
        private async Task<DateTimeOffset> ReadCurrentDeviceClockOffset(bool utc, CancellationToken cancellationToken)
        {
            // Without utc the clock is returned as read. With utc, its DateTime (offset dropped)
            // is re-stamped with the device time zone.
            var clockTime = await ReadCurrentDeviceClock(cancellationToken);

            if (utc)
            {
                var timeZone = await ReadDeviceTimeZone(cancellationToken);
                return ConvertDateTimeToSpecifiedTimeZone(clockTime.DateTime, timeZone);
            }

            return clockTime;
        }

        /// <summary>
        /// Convert time to another Time Zone
        /// </summary>
        /// <param name="dateTime"></param>
        /// <param name="timeZone">Смещение часового пояса в минутах</param> 
        /// <returns></returns>
        private DateTimeOffset ConvertDateTimeToSpecifiedTimeZone(DateTime dateTime, long timeZone)
        {
            // Rebuilding from ticks gives DateTimeKind.Unspecified, which lets DateTimeOffset
            // accept any offset; a Local or Utc kind with a mismatching offset would throw.
            var dateTimeOffset = new DateTime(dateTime.Ticks);
            // The sign is inverted: a time zone of 180 minutes gives an offset of -03:00, and -180
            // gives +03:00.
            return new DateTimeOffset(dateTimeOffset, TimeSpan.FromMinutes(-timeZone));
        }

        /// <summary>
        /// Points a limiter at the measurement it watches by writing to the limiter attribute a
        /// tuple of index (as a byte), class and logical name. The tuple comes from the first
        /// MeasTag whose PhysType equals monitorObject.
        /// </summary>
        private async Task<bool> WriteLimiterMonitor(string limiterObject, string monitorObject, CancellationToken cancellationToken = default)
        {
            // A blank monitor name is rejected before any map lookup.
            if (string.IsNullOrWhiteSpace(monitorObject))
            {
                _runtime.LogError("Атрибут Монитор для лимита мощности некорректен: " + monitorObject);
                return false;
            }

            bool isSuccess;
            isSuccess = _mapPocess.GetDlmsBySymbolObject(limiterObject, out MapObject operationObj);

            var monitorObj = _mapPocess.MapObjects
                .FirstOrDefault(s => s.SymbolObject is MapObject.MeasTag && ((MapObject.MeasTag)s.SymbolObject).PhysType == monitorObject);

            if (isSuccess && monitorObj != null)
            {
                MapObject.DlmsObject objInfo = operationObj.DlmsObjectInfo;
                MapObject.DlmsObject monitorObjInfo = monitorObj.DlmsObjectInfo;

                var writeVal = ((byte)monitorObjInfo.Index, monitorObjInfo.ObjectClass, monitorObjInfo.LogicalName);
                return await _dlms.DlmsWrite(objInfo.LogicalName, objInfo.Index, objInfo.ObjectClass, writeVal, objInfo.DataType, cancellationToken);
            }
            else
            {
                // A missing limiter entry or monitor tag is logged but reported as true, so
                // callers continue as though the write succeeded.
                _runtime.LogError($"При записи монитора {monitorObject} для {limiterObject} возникла ошибка: одно или оба этих параметра не поддерживаются в данной версии");
                return true;
            }
        }

        /// <summary>
        /// Writes a threshold by converting thresholdValue.Value through ParseWriteValue to the
        /// data type recorded in the map.
        /// </summary>
        private async Task<bool> WriteThresholdValue(ThresholdValue thresholdValue, string SymbolObject, CancellationToken cancellationToken = default)
        {
            if (thresholdValue == null)
                throw new ArgumentNullException(nameof(thresholdValue));

            bool isSuccess;
            // A missing map symbol returns false without logging.
            isSuccess = _mapPocess.GetDlmsBySymbolObject(SymbolObject, out MapObject operationObj);

            if (isSuccess)
            {
                MapObject.DlmsObject objInfo = operationObj.DlmsObjectInfo;

                var objectVal = ParseWriteValue(objInfo.DataType, thresholdValue.Value);

                // When ParseWriteValue gives null, nothing is written and isSuccess keeps the true
                // from the lookup, so the method returns true.
                if (objectVal != null)
                    isSuccess = await _dlms.DlmsWrite(objInfo.LogicalName, objInfo.Index, objInfo.ObjectClass, objectVal, objInfo.DataType, cancellationToken);
            }

            return isSuccess;
        }

        #endregion

    }
}
