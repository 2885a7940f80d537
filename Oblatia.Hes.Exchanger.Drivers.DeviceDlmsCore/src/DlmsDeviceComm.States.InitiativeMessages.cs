/*
 * Converts the push (initiative) message settings of a DLMS device between raw device values and
 * the API's enums. Reads go through ReadStateDlms and the map in _mapPocess. A push capture list
 * becomes an InitiativeMessageObjects flag set by matching each capture against map entries.
 * Writes reverse this: each set flag is looked up in the map and the found objects go to
 * _dlms.DlmsWrite. The output status filter moves between a uint bitmask and a DTO by matching
 * enum member names. Each method logs through _runtime and throws UnsupportedDataException when
 * the value cannot be converted.
 */
using LocalizeConstants = Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Properties.Resources;
using System.Text.Json;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.STO;
using Gurux.DLMS;
using Gurux.DLMS.Objects;
using Gurux.DLMS.Objects.Enums;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore
{
    public partial class DlmsDeviceComm
    {
        //ИСХОДЯЩИЕ PUSH-СООБЩЕНИЯ
        private async Task<InitiativeMessageObjects?> ReadPushInitiativeMessageObjects(String stateName, CancellationToken ct = default)
        {
            // The result is an untyped object, and only a Gurux capture-object list is accepted.
            // Any other shape skips the loop and ends in the error at the bottom.
            var result = await ReadStateDlms(stateName, ct);
            // An empty error means no capture has been rejected yet; both the loop exit and the
            // final check test it with IsNullOrWhiteSpace.
            string error = string.Empty;

            if (result is List<GXKeyValuePair<GXDLMSObject, GXDLMSCaptureObject>> resultList)
            {
                // Starts with no flags, and each recognised capture ORs in one flag. Repeats
                // collapse: captures of PUSH_1 and PUSH_2 event sources together still give the
                // single EventSource flag.
                InitiativeMessageObjects apiValue = 0;

                foreach (var captureObj in resultList)
                {
                    // A map entry matches only when both the logical name and the attribute index
                    // agree and its symbol is a string or a MeasTag. The first such entry wins,
                    // and no match leaves obj null.
                    var obj = _mapPocess.MapObjects.FirstOrDefault(f =>
                        f.DlmsObjectInfo.LogicalName == captureObj.Key.LogicalName &&
                        f.DlmsObjectInfo.Index == captureObj.Value.AttributeIndex &&
                        (f.SymbolObject is string || f.SymbolObject is MapObject.MeasTag));

                    // MeasTag entries are identified by their PhysType (the PHT_ names), all
                    // others by the symbol's string. A null obj yields a null value, which falls
                    // to the default branch.
                    var value = obj?.SymbolObject is MapObject.MeasTag bufferMapObject ? bufferMapObject.PhysType : obj?.SymbolObject.ToString();

                    switch (value)
                    {
                        case "ST_DEVICE_LOGICAL_NAME":
                            apiValue |= InitiativeMessageObjects.DeviceLogicalName;
                            break;

                        case "ST_INITIATIVE_EXIT_CURRENT_STATUS_FILTER":
                            apiValue |= InitiativeMessageObjects.ExitCurrentStatusFilter;
                            break;

                        case "ST_ALARM_REGISTER":
                            apiValue |= InitiativeMessageObjects.AlarmRegister;
                            break;

                        // All three push numbers collapse into one flag, so the flag set does not
                        // record which push the list belonged to. The write side rebuilds that
                        // number from the symbol of the object being written.
                        case "ST_PUSH_1_TRANSMIT_IN_INITIATIVE_MESSAGE_OBJECTS_LIST":
                        case "ST_PUSH_2_TRANSMIT_IN_INITIATIVE_MESSAGE_OBJECTS_LIST":
                        case "ST_PUSH_3_TRANSMIT_IN_INITIATIVE_MESSAGE_OBJECTS_LIST":
                            apiValue |= InitiativeMessageObjects.TransmissionObjectList;
                            break;

                        case "ST_PUSH_1_EVENT_SOURCE":
                        case "ST_PUSH_2_EVENT_SOURCE":
                        case "ST_PUSH_3_EVENT_SOURCE":
                            apiValue |= InitiativeMessageObjects.EventSource;
                            break;

                        case "ST_LAST_LOG_ENTRY_DETAILS":
                            apiValue |= InitiativeMessageObjects.LastLogEventDetails;
                            break;

                        case "ST_SERIAL_NUMBER":
                            apiValue |= InitiativeMessageObjects.SerialNumber;
                            break;

                        case "ST_DEVICE_TYPE":
                            apiValue |= InitiativeMessageObjects.DeviceType;
                            break;

                        case "PHT_WAI":
                            apiValue |= InitiativeMessageObjects.WAI;
                            break;

                        case "PHT_WAE":
                            apiValue |= InitiativeMessageObjects.WAE;
                            break;

                        case "PHT_WRI":
                            apiValue |= InitiativeMessageObjects.WRI;
                            break;

                        case "PHT_WRE":
                            apiValue |= InitiativeMessageObjects.WRE;
                            break;

                        case "ST_WAI_SCALER_UNIT":
                            apiValue |= InitiativeMessageObjects.WAIScaler;
                            break;

                        case "ST_WAE_SCALER_UNIT":
                            apiValue |= InitiativeMessageObjects.WAEScaler;
                            break;

                        case "ST_WRI_SCALER_UNIT":
                            apiValue |= InitiativeMessageObjects.WRIScaler;
                            break;

                        case "ST_WRE_SCALER_UNIT":
                            apiValue |= InitiativeMessageObjects.WREScaler;
                            break;

                        case "ST_START_DT_LAST_ENERGY_ENTERRUPT_LASTING_MORE_10_HOURS":
                            apiValue |= InitiativeMessageObjects.DateTimeLastEnergyInterruptLastMore10Hours;
                            break;

                        case "ST_DURATION_LAST_ENERGY_ENTERRUPT_LASTING_MORE_10_HOURS":
                            apiValue |= InitiativeMessageObjects.DurationLastEnergyInterruptLastMore10Hours;
                            break;

                        case "ST_END_DT_LAST_ENERGY_ENTERRUPT_LASTING_MORE_10_HOURS":
                            apiValue |= InitiativeMessageObjects.PersistTransmitEndTimeLastInterruptionOver10Hours;
                            break;

                        // The output port is accepted without adding a flag, so it neither fails
                        // the read nor shows up in the result.
                        case "ST_PUSH_MESSAGE_OUTPUT_PORT":
                            break;

                        default:
                            // Covers captures with no map entry or an unlisted name. The message
                            // names the capture's logical name and the resolved value, which is
                            // blank when nothing matched.
                            error = string.Format(GetLocalizedString(LocalizeConstants.Log_UnknownValueReceived), stateName, $"{captureObj.Key.LogicalName} - {value}");
                            break;
                    }

                    // Stops at the first rejected capture; the flags gathered so far are discarded
                    // because the method then throws.
                    if (!string.IsNullOrWhiteSpace(error))
                    {
                        break;
                    }
                }

                // An empty capture list reaches here with no error and returns a zero flag set
                // rather than failing.
                if (string.IsNullOrWhiteSpace(error))
                {
                    return apiValue;
                }
            }

            // Reached for a result of the wrong type, where error is still empty and the raw
            // result is formatted in, or after a rejected capture, whose message is kept.
            error = string.IsNullOrWhiteSpace(error) ? string.Format(GetLocalizedString(LocalizeConstants.Log_UnknownValueReceived), stateName, result) : error;
            _runtime.LogError(error);
            throw new UnsupportedDataException(error);
        }

        private async Task<bool> WritePushInitiativeMessageObjects(MapObject dlmsObj, Object value, CancellationToken ct = default)
        {
            // Enum.TryParse accepts member names, comma-separated names such as "SerialNumber,
            // DeviceType", or numeric strings. A null or unparsable value skips straight to the
            // error at the bottom.
            if (value is not null && Enum.TryParse(value.ToString(), out InitiativeMessageObjects apiVal))
            {
                bool valueIsCorrect = true;
                // A set, so a map object reached through more than one flag is written only once.
                var bufferObjList = new HashSet<MapObject>();

                // Walks every defined member and keeps those contained in the combined value, so
                // each set flag is handled separately.
                foreach (InitiativeMessageObjects apiValObj in Enum.GetValues(apiVal.GetType()))
                {
                    string lgName;

                    if (apiVal.HasFlag(apiValObj))
                    {
                        lgName = null;

                        // Takes the six characters starting at "PUSH" in the target's symbol. For
                        // example "ST_PUSH_2_..." gives "PUSH_2", so TransmissionObjectList
                        // becomes ST_PUSH_2_TRANSMIT_IN_INITIATIVE_MESSAGE_OBJECTS_LIST.
                        string pushNum = dlmsObj.Symbol.Substring(dlmsObj.Symbol.IndexOf("PUSH"), "PUSH_N".Length);
                        switch (apiValObj)
                        {
                            case InitiativeMessageObjects.DeviceLogicalName:
                                lgName = "ST_DEVICE_LOGICAL_NAME";
                                break;

                            case InitiativeMessageObjects.ExitCurrentStatusFilter:
                                lgName = "ST_INITIATIVE_EXIT_CURRENT_STATUS_FILTER";
                                break;

                            case InitiativeMessageObjects.AlarmRegister:
                                lgName = "ST_ALARM_REGISTER";
                                break;

                            case InitiativeMessageObjects.TransmissionObjectList:
                                lgName = $"ST_{pushNum}_TRANSMIT_IN_INITIATIVE_MESSAGE_OBJECTS_LIST";
                                break;

                            case InitiativeMessageObjects.EventSource:
                                lgName = $"ST_{pushNum}_EVENT_SOURCE";
                                break;

                            case InitiativeMessageObjects.LastLogEventDetails:
                                lgName = "ST_LAST_LOG_ENTRY_DETAILS";
                                break;

                            case InitiativeMessageObjects.SerialNumber:
                                lgName = "ST_SERIAL_NUMBER";
                                break;

                            case InitiativeMessageObjects.DeviceType:
                                lgName = "ST_DEVICE_TYPE";
                                break;

                            case InitiativeMessageObjects.WAI:
                                lgName = "PHT_WAI";
                                break;

                            case InitiativeMessageObjects.WAE:
                                lgName = "PHT_WAE";
                                break;

                            case InitiativeMessageObjects.WRI:
                                lgName = "PHT_WRI";
                                break;

                            case InitiativeMessageObjects.WRE:
                                lgName = "PHT_WRE";
                                break;

                            case InitiativeMessageObjects.WAIScaler:
                                lgName = "ST_WAI_SCALER_UNIT";
                                break;

                            case InitiativeMessageObjects.WAEScaler:
                                lgName = "ST_WAE_SCALER_UNIT";
                                break;

                            case InitiativeMessageObjects.WRIScaler:
                                lgName = "ST_WRI_SCALER_UNIT";
                                break;

                            case InitiativeMessageObjects.WREScaler:
                                lgName = "ST_WRE_SCALER_UNIT";
                                break;

                            case InitiativeMessageObjects.DateTimeLastEnergyInterruptLastMore10Hours:
                                lgName = "ST_START_DT_LAST_ENERGY_ENTERRUPT_LASTING_MORE_10_HOURS";
                                break;

                            case InitiativeMessageObjects.DurationLastEnergyInterruptLastMore10Hours:
                                lgName = "ST_DURATION_LAST_ENERGY_ENTERRUPT_LASTING_MORE_10_HOURS";
                                break;

                            case InitiativeMessageObjects.PersistTransmitEndTimeLastInterruptionOver10Hours:
                                lgName = "ST_END_DT_LAST_ENERGY_ENTERRUPT_LASTING_MORE_10_HOURS";
                                break;

                            // A set flag without a name here marks the whole value invalid. The
                            // loop continues, but the write is skipped and the method throws.
                            default:
                                valueIsCorrect = false;
                                break;
                        }

                        if (valueIsCorrect && lgName is not null)
                        {
                            MapObject? obj;

                            // Mirrors the read side. PHT_ names are measurement-tag physical
                            // types, searched in MapObjectsCaptures ignoring case. Other names
                            // must equal a string symbol in MapObjects exactly.
                            if (lgName.Contains("PHT_"))
                            {
                                obj = _mapPocess.MapObjectsCaptures.FirstOrDefault(w => w.SymbolObject is MapObject.MeasTag tag && String.Compare(tag.PhysType, lgName, true) == 0);
                            }
                            else
                            {
                                obj = _mapPocess.MapObjects.FirstOrDefault(f => f.SymbolObject is string name && name == lgName);
                            }

                            if (obj is not null)
                            {
                                bufferObjList.Add(obj);
                            }
                            else
                            {
                                // A flag with no map entry aborts the loop and the write, and the
                                // log names that flag.
                                valueIsCorrect = false;
                                _runtime.LogError($"При записи объектов для инициативного сообщения возникла ошибка: объект {apiValObj} не найден в карте");
                                break;
                            }
                        }
                    }
                }

                if (valueIsCorrect)
                {
                    // The written value is the set of resolved map objects, not the flag number.
                    // The address, class and data type come from the target's own DlmsObjectInfo,
                    // and the result of DlmsWrite is returned as is.
                    return await _dlms.DlmsWrite(dlmsObj.DlmsObjectInfo.LogicalName, dlmsObj.DlmsObjectInfo.Index, dlmsObj.DlmsObjectInfo.ObjectClass, bufferObjList, dlmsObj.DlmsObjectInfo.DataType, ct);
                }
            }

            // Reached for a null or unparsable value and for any invalid flag. The detail argument
            // is empty, so the message identifies only the target symbol.
            var error = string.Format(GetLocalizedString(LocalizeConstants.Log_WriteError), dlmsObj.Symbol, "");
            _runtime.LogError(error);
            throw new UnsupportedDataException(error);
        }

        private async Task<InitiativeOutputMessagesDTO> ReadPushMessagesFilter(CancellationToken ct = default)
        {
            var result = await ReadStateDlms(StateNames.ST_INITIATIVE_EXIT_CURRENT_STATUS_FILTER, ct);

            // The result's string form must parse as a uint, e.g. "5" gives bits 1 and 4; anything
            // else, including null, throws below.
            if (result is not null && uint.TryParse(result.ToString(), out uint resultData))
            {
                // The raw bits are cast without checks, but the query below enumerates only
                // defined members, so undefined bits drop out.
                InitiativeOutputMessagesSto filterValue = (InitiativeOutputMessagesSto)resultData;

                // Translates by member name: each set storage member whose name also exists in
                // InitiativeOutputCurrentState becomes that state, and the rest are dropped. The
                // query is lazy, so Any and ToArray each run it.
                var answerData = Enum.GetValues<InitiativeOutputMessagesSto>().Where(w => filterValue.HasFlag(w))
                     .Where(s => Enum.TryParse<InitiativeOutputCurrentState>(s.ToString(), out var f))
                     .Select(s => Enum.Parse<InitiativeOutputCurrentState>(s.ToString()));

                if (answerData.Any())
                {
                    return new InitiativeOutputMessagesDTO(answerData.ToArray());
                }
                else
                {
                    // A zero filter, or one holding only untranslatable bits, gives an empty DTO
                    // rather than an error.
                    return new InitiativeOutputMessagesDTO([]);
                }
            }

            var err = string.Format(GetLocalizedString(LocalizeConstants.Log_UnknownValueReceived), StateNames.ST_INITIATIVE_EXIT_CURRENT_STATUS_FILTER, result);
            _runtime.LogError(err);
            throw new UnsupportedDataException(err);
        }

        private async Task<bool> WritePushMessagesFilter(MapObject.DlmsObject dlmsObj, Object value, CancellationToken ct = default)
        {
            string error = string.Empty;

            // The value is expected to carry the JSON text of an InitiativeOutputMessagesDTO. A
            // null value skips to the error with an empty detail.
            var jsonBody = value?.ToString();
            if (jsonBody != null)
            {
                // Malformed JSON makes JsonSerializer throw JsonException, which is not caught
                // here. The JSON literal null yields null and ends in the error below.
                var bodyObj = JsonSerializer.Deserialize<InitiativeOutputMessagesDTO>(jsonBody);

                if (bodyObj is not null)
                {
                    InitiativeOutputMessagesSto filterValue = 0;

                    // Reverse of the read mapping, again by member name. Each message is parsed
                    // into the storage enum and ORed in, so messages with storage values 1 and 4
                    // give 5.
                    foreach (var val in bodyObj.Messages)
                    {
                        if (Enum.TryParse(val.ToString(), out InitiativeOutputMessagesSto formatValue))
                        {
                            filterValue |= formatValue;
                        }
                        else
                        {
                            // The first message with no same-named storage member stops the loop,
                            // and its name becomes the error detail.
                            error = val.ToString();
                            break;
                        }
                    }

                    if (String.IsNullOrWhiteSpace(error))
                    {
                        // Writes the bitmask as UInt32 using the target's own address and data
                        // type. An empty Messages list writes 0, clearing the filter.
                        return await _dlms.DlmsWrite(dlmsObj.LogicalName, dlmsObj.Index, dlmsObj.ObjectClass, (UInt32)filterValue, dlmsObj.DataType, ct);
                    }
                }
            }

            // The detail is the rejected message name, or empty when the value was null or
            // deserialized to null.
            var err = string.Format(GetLocalizedString(LocalizeConstants.Log_WriteError), StateNames.ST_INITIATIVE_EXIT_CURRENT_STATUS_FILTER, error);
            _runtime.LogError(err);
            throw new UnsupportedDataException(err);
        }

        private async Task<InitiativeMessagesOutputCause?> ReadInitiativeMessagesOutputCause(string stateName, CancellationToken ct = default)
        {
            var result = await ReadStateDlms(stateName, ct);

            // Parses the result's string form by member name or number; a numeric string parses
            // even when it matches no defined member.
            if (result is not null && Enum.TryParse(result.ToString(), out InitiativeMessagesOutputCause res))
            {
                return res;
            }

            var err = string.Format(GetLocalizedString(LocalizeConstants.Log_UnknownValueReceived), stateName, result);
            _runtime.LogError(err);
            throw new UnsupportedDataException(err);
        }

        private async Task<SingleActionScheduleType?> ReadBillingPeriodEndType(CancellationToken ct = default)
        {
            // Same pattern as the output-cause read, mapping the billing period end type onto
            // Gurux's SingleActionScheduleType.
            var result = await ReadStateDlms(StateNames.ST_BILLING_PERIOD_END_TYPE, ct);

            if (result is not null && Enum.TryParse(result.ToString(), out SingleActionScheduleType res))
            {
                return res;
            }

            var err = string.Format(GetLocalizedString(LocalizeConstants.Log_UnknownValueReceived), StateNames.ST_BILLING_PERIOD_END_TYPE, result);
            _runtime.LogError(err);
            throw new UnsupportedDataException(err);
        }

        private async Task<string> ReadDeviceManufactureDate(CancellationToken ct = default)
        {
            var result = await ReadStateDlms(StateNames.ST_DEVICE_MANUFACTURE_DATE, ct);

            // Only a Gurux GXDateTime is accepted; any other result type, or null, throws below.
            if (result is not null && result is GXDateTime res)
            {
                // Keeps only the date part with the time set to midnight, formatted by the default
                // ToString, so the text follows the current culture.
                return res.Value.Date.ToString();
            }

            var err = string.Format(GetLocalizedString(LocalizeConstants.Log_UnknownValueReceived), StateNames.ST_DEVICE_MANUFACTURE_DATE, result);
            _runtime.LogError(err);
            throw new UnsupportedDataException(err);
        }
    }
}
