/*
 * Maps symbolic state names from a MAP table to DLMS attribute reads, attribute writes and method
 * calls on the meter, through the `_dlms` transport. `WriteState` looks a name up with the write
 * command "w" and tries these in order: a dedicated handler chosen by exact name, then substring
 * or prefix rules, then a plain attribute write. Names with no write entry go to a few
 * name-pattern handlers, or raise `UnsupportedDataException`. The readers share one read-side map
 * lookup and differ in return type and in how DLMS errors become `UnsupportedDataException`.
 * `ReadDio`, `WriteDio` and `ReadPort` first confirm through `CheckDio` or `CheckPort` that the
 * hardware is present, then reuse `ReadStateLocal` or `DlmsWrite`.
 */
using Oblatia.Cloud.Functional;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Abstracts;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Classes;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsCommon;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.MapProcess;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process;
using Gurux.DLMS;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore
{
    /// <summary>
    /// Драйвер общения с проточным счётчиком
    /// </summary>
    public partial class DlmsDeviceComm : Core.Abstractions.Device, IDlmsDevice
    {
        /// <summary>
        /// Зпись состояния без контроля уровня доступа
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        /// <exception cref="UnsupportedDataException"></exception>
        public override async Task<bool> WriteState(string name, object value, CancellationToken cancellationToken = default)
        {
            // The lookup asks for an entry that allows the "w" command. If it fails, the name is
            // not rejected at once: it falls through to the substring checks below, which handle
            // composite objects that have no single write entry.
            if (_mapPocess.GetDlmsBySymbolObjectByCommand(name, "w", out var name_dlms_obj))
            {
                // Handlers take different inputs. Some receive only this DLMS object info (logical
                // name, index, class, data type); others receive the whole map entry
                // `name_dlms_obj`.
                var dlms_obj = name_dlms_obj.DlmsObjectInfo;
                // Only Attribute and Method index types send anything. An entry of any other index
                // type falls through to `return true` without contacting the device.
                if (name_dlms_obj.DlmsObjectInfo.IndexType == MapObject.IndexType.Attribute)
                {
                    // Exact-name dispatch to dedicated handlers. The result is a nullable bool so
                    // that the `_` arm, null, can mean "no dedicated handler" and let the generic
                    // paths below run. Several names share one handler, for example the three
                    // `ST_PUSH_n_EVENT_SOURCE` variants. Those handlers get the map entry rather
                    // than the name, so anything that tells the variants apart must come from the
                    // entry. The three CEx08 group names differ only in the display format
                    // constant they pass.
                    bool? oldVal = name switch 
                    {
                        "ST_CONFIGURATOR_SECURITY_LEVEL" =>                                 await WriteConfiguratorSecureLevel(value, dlms_obj, cancellationToken),
                        "ST_DEVICE_POINT_DATA" =>                                           await WriteDevicePointData(dlms_obj, value, cancellationToken),
                        "ST_SETTING_UP_TIME_SYNCHRONIZATION_MODE" =>                        await WriteSettingTimeSynchronizationMode(dlms_obj, value, cancellationToken),
                        "ST_BILLING_PERIOD_END_TIME" =>                                     await WriteBillingPeriodEndTime(dlms_obj, value, cancellationToken),
                        "ST_MASTER_METER" =>                                                await WriteMasterMode(dlms_obj, value, cancellationToken),
                        "ST_ACTIVE_COM_PROFILE" =>                                          await WriteActiveComProfile(dlms_obj, value, cancellationToken),
                        "ST_PROFILE_AVERAGING_INTERVAL" =>                                  await WriteProfileAveragingInterval(dlms_obj, value, cancellationToken),
                        "ST_PROFILE_CONFIGURATION" =>                                       await WriteProfileConfiguration(dlms_obj, value, cancellationToken),
                        "ST_EMERGENCY_TARIFF_NUMBER" =>                                     await WriteEmergencyTariffNumber(dlms_obj, value, cancellationToken),
                        "ST_PUSH_1_TRANSMIT_IN_INITIATIVE_MESSAGE_OBJECTS_LIST" =>          await WritePushInitiativeMessageObjects(name_dlms_obj, value, cancellationToken),
                        "ST_PUSH_2_TRANSMIT_IN_INITIATIVE_MESSAGE_OBJECTS_LIST" =>          await WritePushInitiativeMessageObjects(name_dlms_obj, value, cancellationToken),
                        "ST_PUSH_3_TRANSMIT_IN_INITIATIVE_MESSAGE_OBJECTS_LIST" =>          await WritePushInitiativeMessageObjects(name_dlms_obj, value, cancellationToken),
                        "ST_PUSH_1_MESSAGE_OUTPUT_PORT" =>                                  await WriteMessageOutputPort(name_dlms_obj, value, cancellationToken),
                        "ST_PUSH_2_MESSAGE_OUTPUT_PORT" =>                                  await WriteMessageOutputPort(name_dlms_obj, value, cancellationToken),
                        "ST_PUSH_3_MESSAGE_OUTPUT_PORT" =>                                  await WriteMessageOutputPort(name_dlms_obj, value, cancellationToken),
                        "ST_INITIATIVE_EXIT_CURRENT_STATUS_FILTER" =>                       await WritePushMessagesFilter(dlms_obj, value, cancellationToken),
                        "ST_PUSH_1_EVENT_SOURCE" =>                                         await WriteInitiativeMessagesOutputCause(name_dlms_obj, value, cancellationToken),
                        "ST_PUSH_2_EVENT_SOURCE" =>                                         await WriteInitiativeMessagesOutputCause(name_dlms_obj, value, cancellationToken),
                        "ST_PUSH_3_EVENT_SOURCE" =>                                         await WriteInitiativeMessagesOutputCause(name_dlms_obj, value, cancellationToken),
                        "ST_ENERGY_SETTINGS_TRANSFORMATION_COEFFICIENTS" =>                 await WriteEnergySettingsTransformationCoeff(dlms_obj, value, cancellationToken),
                        "ST_ENERGY_SETTINGS_DIRECTIONS_NUMBER" =>                           await WriteEnergySettingsDirectionNumber(dlms_obj, value, cancellationToken),
                        "ST_INDICATION_SETUP_SPODES_AUTO" =>                                await WriteIndicationSetupSpodes(name_dlms_obj, value, cancellationToken),
                        "ST_INDICATION_SETUP_SPODES_BUTTON_GROUP_1" =>                      await WriteIndicationSetupSpodes(name_dlms_obj, value, cancellationToken),
                        "ST_INDICATION_SETUP_SPODES_BUTTON_GROUP_2" =>                      await WriteIndicationSetupSpodes(name_dlms_obj, value, cancellationToken),
                        "ST_INDICATION_SETUP_SPODES_BUTTON_GROUP_3" =>                      await WriteIndicationSetupSpodes(name_dlms_obj, value, cancellationToken),
                        "ST_INDICATION_SETUP_SPODES_BUTTON_GROUP_4" =>                      await WriteIndicationSetupSpodes(name_dlms_obj, value, cancellationToken),
                        "ST_DIO_SIGNALRELAY_CONTACTS_STATE" =>                              await WriteRelaySignalContactState(name_dlms_obj, value, cancellationToken),
                        "ST_DEVICE_TIME_OFFSET_AS_SERVER" =>                                await WriteDeviceTimeOffset(name_dlms_obj, value, cancellationToken),
                        "ST_SELF_DIAGNOSTIC_LOG" =>                                         await WriteSelfDiagnosticLog(name_dlms_obj, value, cancellationToken),
                        "ST_WRITE_WITHOUT_BUTTON_BLOCK" =>                                  await WriteBlockWritingWithoutPressingDstpButton(name_dlms_obj, value, cancellationToken),
                        "ST_TWO_ELEMENT_ACCOUNTING_SETTINGS" =>                             await WriteTwoElementMeteringSettings(dlms_obj, value, cancellationToken),
                        "ST_FREEZE_FRAME_SCHEDULE" =>                                       await WriteFreezeFrameCurrentMeasures(name_dlms_obj, value, cancellationToken),
                        "ST_FREEZE_FRAME_SCHEDULE_FLAG" =>                                  await WriteFreezeFrameFlag(name_dlms_obj, value, cancellationToken),
                        "LIMITER_MONITOR_ACTIV_POWER" =>                                    await WritePowerMonitor(name_dlms_obj, value, cancellationToken),
                        "ST_INDICATION_BACKLIGHT_MODE" =>                                   await WriteIndicationBacklightMode(value, name_dlms_obj, cancellationToken),
                        "ST_INDICATION_DISPLAY_TIME" =>                                     await WriteIndicationDisplayTime(name_dlms_obj, value, cancellationToken),
                        "ST_INDICATION_DISPLAY_PARAMETERS_IN_BATTERY_MODE" =>               await WriteIndicationParametersInBatteryMode(name_dlms_obj, value, cancellationToken),
                        "ST_INDICATION_PARAMETERS_IN_GROUPS_BATTERY_MODE_CEx08" =>          await WriteIndicationParametersInGroup(name_dlms_obj, value, Cloud.Primitives.Exchange.IndicationSetup.IndicationInGroupDisplayFormat.PreviousButtonNextButton, cancellationToken),
                        "ST_INDICATION_PARAMETERS_IN_GROUPS_AUTO_MODE_CEx08" =>             await WriteIndicationParametersInGroup(name_dlms_obj, value, Cloud.Primitives.Exchange.IndicationSetup.IndicationInGroupDisplayFormat.Auto, cancellationToken),
                        "ST_INDICATION_PARAMETERS_IN_GROUPS_BUTTON_MODE_CEx08" =>           await WriteIndicationParametersInGroup(name_dlms_obj, value, Cloud.Primitives.Exchange.IndicationSetup.IndicationInGroupDisplayFormat.ReadoutButton, cancellationToken),
                        "ST_INDICATION_PARAMETERS_IN_GROUPS_IN_AUTOSCROLL_MODE_CEx07" =>    await WriteIndicationParametersInGroupsCEx07(name_dlms_obj, value, cancellationToken),
                        "ST_INDICATION_PARAMETERS_IN_GROUPS_IN_BUTTON_MODE_CEx07" =>        await WriteIndicationParametersInGroupsCEx07(name_dlms_obj, value, cancellationToken),
                        "ST_POWER_QUALITY_INDICATOR_METER_MONITORING_INTERVAL" =>           await WritePQIMMonitorInterval(name_dlms_obj, value, cancellationToken),
                        "ST_CURRENT_THRESHOLD_TO_EXCEED_WITHIN_30_SECOND" =>                await Write_ST_CURRENT_THRESHOLD_TO_EXCEED_WITHIN_30_SECOND(name_dlms_obj, value, cancellationToken),
                        _ => null,
                    };

                    // A handler result of false is returned unchanged. Only a missing handler
                    // (null) continues to the generic rules, so a handler that fails cannot fall
                    // back to a plain write.
                    if (oldVal != null)
                        return oldVal.Value;

                    // The substring test runs before the `ST_DIO_` prefix test, so any name
                    // containing `_TELEMETRY_MODE` anywhere goes to the telemetry handler even if
                    // it also starts with `ST_DIO_`. Names already matched in the switch, such as
                    // `ST_DIO_SIGNALRELAY_CONTACTS_STATE`, never reach this point.
                    if (name.Contains("_TELEMETRY_MODE"))
                    {
                        // This handler receives the state name and the value, not the map entry
                        // found above.
                        return await WriteTelemetryMode(name, value, cancellationToken);
                    }
                    else if (Regex.Match(name, "^ST_DIO_", RegexOptions.IgnoreCase).Success)
                    {
                        // Case-insensitive prefix match. For example,
                        // "ST_DIO_LOADRELAY1_CONTROLSTATE" has no switch arm and does not contain
                        // `_TELEMETRY_MODE`, so it lands here. `WriteDio` first checks through
                        // `CheckDio` that the input/output exists. Anything else falls to the
                        // plain attribute write on the next branch.
                        return await WriteDio(name, dlms_obj, value, cancellationToken);
                    }
                    else
                        return await _dlms.DlmsWrite(dlms_obj.LogicalName, dlms_obj.Index, dlms_obj.ObjectClass, value, dlms_obj.DataType, cancellationToken);
                }
                else
                      if (name_dlms_obj.DlmsObjectInfo.IndexType == MapObject.IndexType.Method)
                {
                    // Invokes the DLMS method whose number is `Index`. If the map entry carries a
                    // preset `Value`, the call argument becomes a two-element array `[preset,
                    // value]`; with a null preset the caller's value is passed alone. For example,
                    // with preset 1 and value 5 the argument is `{1, 5}`. No cancellation token is
                    // passed to this call.
                    return await _dlms.DlmsMethod(dlms_obj.LogicalName, dlms_obj.Index, dlms_obj.ObjectClass, dlms_obj.Value == null ? value : new object[] { dlms_obj.Value, value }, dlms_obj.DataType);
                }

                // Reached only when the map entry's index type is neither Attribute nor Method. It
                // reports success without any exchange with the meter.
                return true;
            }
            else if (name.Contains("ST_ARBITRATOR"))
            {
                // Names with no "w" map entry are matched by substring in this fixed order, and
                // the first match wins, so a name containing both "ST_ARBITRATOR" and
                // "ST_EVENTS_FILTER" goes to the arbitrator handler. A name matching none of the
                // four raises `UnsupportedDataException` with the localized
                // "Log_UnsupportedObject" message.
                return await WriteArbitrator(name, value, cancellationToken);
            }
            else if (name.Contains("ST_EVENTS_FILTER"))
            {
                // Unlike the arbitrator and display-condition handlers, this handler and the
                // extended calendar handler below get only the value, not the name.
                return await WriteMonitorEventFilter(value, cancellationToken);
            }
            else if (name.Contains("ST_AC_PASSIVE_SHEDULE_EXTENDED"))
            {
                return await WriteActivityCalendarExtended(value, cancellationToken);
            }
            else if (name.Contains("ST_DISPLAY_CONDITION_"))
            {
                // The full name is passed on, so the handler receives whatever text follows the
                // "ST_DISPLAY_CONDITION_" match.
                return await WriteDisplayCondition(name, value, cancellationToken);
            }
            else
                throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_UnsupportedObject"), name), true);
        }

        /// <summary>
        /// Запись состояния устройства
        /// </summary>
        /// <param name="name">Тег символа из появодящей MAP-таблице</param>
        /// <param name="value">Записываемое значение в состояние</param>
        /// <param name="cancellationToken">Токен отмены потока</param>
        /// <returns>Результат записи</returns>
        /// <exception cref="UnsupportedDataException"></exception>
        private async Task<bool> WriteStateLocal(string name, object value, CancellationToken cancellationToken = default)
        {
            // Uses the same "w" lookup as `WriteState` but skips every dedicated handler and the
            // index-type check. It always performs a plain attribute write with the entry's
            // address and data type, even for an entry marked as Method.
            if (_mapPocess.GetDlmsBySymbolObjectByCommand(name, "w", out var name_dlms_obj))
            {
                var dlms_obj = name_dlms_obj.DlmsObjectInfo;
                // The value is handed to the transport as given, together with the data type from
                // the map entry.
                return await _dlms.DlmsWrite(dlms_obj.LogicalName, dlms_obj.Index, dlms_obj.ObjectClass, value, dlms_obj.DataType, cancellationToken);
            }
            else
                throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_UnsupportedObject"), name), true);
        }

        /// <summary>
        /// Чтение состояния
        /// </summary>
        /// <param name="stateName"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        /// <exception cref="UnsupportedDataException"></exception>
        private async Task<string> ReadStateLocal(string stateName, CancellationToken cancellationToken = default)
        {
            // Read lookups use `GetDlmsBySymbolObject` without a command filter, unlike the
            // "w"-filtered write lookups, so any mapped name can be read.
            if (_mapPocess.GetDlmsBySymbolObject(stateName, out var name_dlms_obj))
            {
                var dlms_obj = name_dlms_obj.DlmsObjectInfo;
                try
                {
                    // Returns the string form produced by the transport's `ReadState`.
                    // `ReadStateDlms` below returns the transport's object result for the same
                    // address instead.
                    return await _dlms.ReadState(dlms_obj.LogicalName, dlms_obj.Index, dlms_obj.ObjectClass, dlms_obj.DataType, cancellationToken);
                }
                catch (UnsupportedDataException)
                {
                    throw;
                }
            }
            else
            {
                // This path localizes both the message template and the object name, through
                // `GetObjectNameLocalization`. The other readers insert the raw state name. The
                // warning is logged before the throw, and the exception is tagged Obsolete.
                var msg = string.Format(GetLocalizedString("Log_UnsupportedObject"), GetLocalizedString(CommonUtils.GetObjectNameLocalization(stateName)));
                _runtime.LogWarning(msg);
                throw new UnsupportedDataException(msg, true) { ExeptionType = Core.Exceptions.ExeptionType.Obsolete };
            }
        }

        /// <summary>
        /// Чтение состояния
        /// </summary>
        /// <param name="stateName"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        /// <exception cref="UnsupportedDataException"></exception>
        internal async Task<object> ReadStateDlms(string stateName, CancellationToken cancellationToken = default)
        {
            // Same lookup and error handling as `ReadStateLocal`, but it returns the transport's
            // untyped result so that callers can work with structured values. It is internal, so
            // it can be used outside this class within the assembly.
            if (_mapPocess.GetDlmsBySymbolObject(stateName, out var name_dlms_obj))
            {
                var dlms_obj = name_dlms_obj.DlmsObjectInfo;
                try
                {
                    return await _dlms.ReadStateDlms(dlms_obj.LogicalName, dlms_obj.Index, dlms_obj.ObjectClass, dlms_obj.DataType, cancellationToken);
                }
                catch (UnsupportedDataException)
                {
                    throw;
                }
            }
            else
            {
                // The raw state name goes into the message, so the log shows the MAP tag itself.
                var msg = string.Format(GetLocalizedString("Log_UnsupportedObject"), stateName);
                _runtime.LogWarning(msg);
                throw new UnsupportedDataException(msg, true) { ExeptionType = Core.Exceptions.ExeptionType.Obsolete };
            }
        }

        /// <summary>
        /// Прямое чтение состояния
        /// </summary>
        /// <param name="stateName"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        /// <exception cref="UnsupportedDataException"></exception>
        private async Task<string> ReadStateCore(string stateName, CancellationToken cancellationToken = default)
        {
            // Reads through the transport's `ReadStateCore` and turns DLMS protocol errors into
            // `UnsupportedDataException` with a localized message built from the object's address.
            if (_mapPocess.GetDlmsBySymbolObject(stateName, out var name_dlms_obj))
            {
                var dlms_obj = name_dlms_obj.DlmsObjectInfo;
                try
                {
                    return await _dlms.ReadStateCore(dlms_obj.LogicalName, dlms_obj.Index, dlms_obj.ObjectClass, dlms_obj.DataType, cancellationToken);
                }
                catch (GXDLMSException gxdive)
                {
                    // `HardwareFault` and `UndefinedObject` produce the "object unavailable"
                    // message with the logical name and second argument true. Every other code
                    // produces a read-error message with the logical name, index, class and a text
                    // looked up under "Log_ErrorCode" + enum name, with second argument false. For
                    // example, `ReadWriteDenied` uses the key "Log_ErrorCodeReadWriteDenied"; a
                    // code with no enum member formats as its number, giving a key like
                    // "Log_ErrorCode250".
                    switch (gxdive.ErrorCode)
                    {
                        case (int)Gurux.DLMS.Enums.ErrorCode.HardwareFault:
                        case (int)Gurux.DLMS.Enums.ErrorCode.UndefinedObject:
                            throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_ObjectUnavailable"), dlms_obj.LogicalName), true);
                        default:
                            throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_StateReadError"), dlms_obj.LogicalName,
                                dlms_obj.Index, dlms_obj.ObjectClass, GetLocalizedString("Log_ErrorCode" + ((Gurux.DLMS.Enums.ErrorCode)gxdive.ErrorCode).ToString())), false);
                    }
                }
                catch(OperationCanceledException)
                {
                    throw;
                }
                catch (Exception)
                {
                    throw;
                }
            }
            else
            {
                var msg = string.Format(GetLocalizedString("Log_UnsupportedObject"), stateName);
                _runtime.LogWarning(msg);
                // An unmapped name is logged as a warning and thrown with the Obsolete exception
                // type, as in the other readers.
                throw new UnsupportedDataException(msg, true) { ExeptionType = ExeptionType.Obsolete };
            }
        }

        /// <summary>
        /// Прямое чтение состояния
        /// </summary>
        /// <param name="stateName"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        /// <exception cref="UnsupportedDataException"></exception>
        private async Task<object> ReadStateRaw(string stateName, CancellationToken cancellationToken = default)
        {
            // Makes the same transport call as `ReadStateCore` but returns the object result and
            // does no error translation, so a DLMS error reaches the caller as the original
            // exception.
            if (_mapPocess.GetDlmsBySymbolObject(stateName, out var name_dlms_obj))
            {
                var dlms_obj = name_dlms_obj.DlmsObjectInfo;
                return await _dlms.ReadStateCore(dlms_obj.LogicalName, dlms_obj.Index, dlms_obj.ObjectClass, dlms_obj.DataType, cancellationToken);
            }
            else
            {
                var msg = string.Format(GetLocalizedString("Log_UnsupportedObject"), stateName);
                _runtime.LogWarning(msg);
                // Unlike the other readers, this exception gets no Obsolete exception type, so it
                // keeps whatever default the exception class sets.
                throw new UnsupportedDataException(msg, true);
            }
        }

        /// <summary>
        /// Чтение состояния дискретного входа/выхода
        /// </summary>
        /// <param name="stateName"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        private async Task<string> ReadDio(string stateName, CancellationToken cancellationToken = default)
        {
            // The hardware switch position shares its availability check with load relay 1. Its
            // presence is tested under "ST_DIO_LOADRELAY1_CONTROLSTATE", but the read still uses
            // the original state name.
            var dio_name = stateName == "ST_DIO_HW_SWITCH_POSITION_RELAY" ? "ST_DIO_LOADRELAY1_CONTROLSTATE" : stateName;
            // `CheckDio` returns a tuple; only `Item1`, the availability flag, is used here. The
            // call gets `default` for its second argument and does not receive this method's
            // cancellation token.
            if ((await CheckDio(dio_name, default, true)).Item1)
            {
                return await ReadStateLocal(stateName, cancellationToken);
            }
            // When the input/output is absent the result is the placeholder "-" rather than an
            // exception. `WriteDio` throws in the same situation.
            return "-";
        }

        /// <summary>
        /// Запись состояния дискретного входа/выхода
        /// </summary>
        /// <param name="stateName"></param>
        /// <param name="dlmsObj"></param>
        /// <param name="value"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        /// <exception cref="UnsupportedDataException"></exception>
        private async Task<bool> WriteDio(string stateName, MapObject.DlmsObject dlmsObj, object value, CancellationToken cancellationToken = default)
        {
            // Same relay name substitution as `ReadDio`, so both directions check availability
            // under the same key.
            var dio_name = stateName == "ST_DIO_HW_SWITCH_POSITION_RELAY" ? "ST_DIO_LOADRELAY1_CONTROLSTATE" : stateName;
            var check = await CheckDio(dio_name, default, true);
            if (check.Item1)
            {
                // The write goes to the object resolved by the caller's map lookup, not to an
                // entry looked up again by `dio_name`.
                return await _dlms.DlmsWrite(dlmsObj.LogicalName, dlmsObj.Index, dlmsObj.ObjectClass, value, dlmsObj.DataType, cancellationToken);
            }
            // `Item2` of the check result becomes the exception message when the input/output is
            // unavailable.
            throw new UnsupportedDataException(check.Item2, true);
        }

        /// <summary>
        /// Чтение состояния порта
        /// </summary>
        /// <param name="stateName"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        /// <exception cref="UnsupportedDataException"></exception>
        private async Task<string> ReadPort(string stateName, CancellationToken cancellationToken = default)
        {
            try
            {
                // The port is derived from the state name, so a state without an "ST_PORT_" + port
                // fragment fails here before any exchange.
                var port = GetPort(stateName);
                // The value is read only after `CheckPort` confirms that the interface exists on
                // this meter. Otherwise the port name goes into the "interface absent" message.
                if (await CheckPort(port, cancellationToken))
                {
                    return await ReadStateLocal(stateName, cancellationToken);
                }
                throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_InterfaceAbsent"), port), true);
            }
            catch (UnsupportedDataException ude)
            {
                // Every `UnsupportedDataException` from this block is logged as an error and
                // rethrown. That includes a `GetPort` failure, an absent port, or a failure inside
                // `ReadStateLocal`; an unmapped name is therefore logged twice, as a warning and
                // then as an error.
                _runtime.LogError(ude.Message);
                throw;
            }
        }

        /// <summary>
        /// Определение порта по имени состояния
        /// </summary>
        /// <param name="stateName"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        /// <exception cref="UnsupportedDataException"></exception>
        private string GetPort(string stateName, CancellationToken cancellationToken = default)
        {
            // Port names are tested in the enum's declaration order, and the first one found as a
            // substring after "ST_PORT_" wins. If one port name is a prefix of another, the state
            // of the longer port can match the shorter name when that name is declared first.
            foreach (var port in Enum.GetNames(typeof(Cloud.Primitives.Exchange.Interfaces.Port)))
            {
                if (stateName.Contains("ST_PORT_" + port))
                    return port;
            }
            // Reached when no port name appears in the state name. The message is a literal
            // string, not a localized resource.
            throw new UnsupportedDataException("Не удалось определить порт для чтения " + stateName, true);
        }
    }
}
