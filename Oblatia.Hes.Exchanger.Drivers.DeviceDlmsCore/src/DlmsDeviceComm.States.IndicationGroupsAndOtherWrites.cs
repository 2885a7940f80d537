/*
 * Turns a client's string or JSON value into a DLMS value and writes it to the meter through
 * _dlms.DlmsWrite. The indication-group and relay writers first read the current value with
 * ReadStateDlms and change only the bits the request addresses, so other bits keep the device's
 * value. The two enum writers build a GXEnum directly from a parsed member. Relay writes must also
 * pass CheckDio before the device is read. Every failure path logs through _runtime.LogError and
 * throws, so false can only come from DlmsWrite itself.
 */
using LocaleResources = Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Properties.Resources;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Properties;
using Gurux.Common;
using Gurux.DLMS;
using Gurux.DLMS.Enums;
using System;
using System.Reflection;
using System.Text.Json;
using System.Threading;
using System.Linq;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using System.Net.NetworkInformation;
using static Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsDeviceComm;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.STO.ProfileConfig;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Gurux.Serial;
using Oblatia.Cloud.Primitives.Exchange.IndicationSetup;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore
{
    public partial class DlmsDeviceComm
    {
        /// <summary>
        /// Reads the group structure, edits each element's bits according to format and the JSON in
        /// value, then writes the whole structure back.
        /// </summary>
        private async Task<bool> WriteIndicationParametersInGroup(MapObject dlmsObj, object value, IndicationInGroupDisplayFormat format, CancellationToken ct)
        {
            var error = string.Empty;
            object? objInGroup = null;

            try
            {
                // A read failure leaves objInGroup null and keeps its message in error, which ends
                // in the throw at the end.
                objInGroup = await ReadStateDlms(dlmsObj.Symbol, ct);
            }
            catch (Exception ex)
            {
                error = ex.Message;
                _runtime.HandleException(ex);
            }

            // A failed read, a non-structure result or a null value skips all edits and falls
            // through to the log and throw.
            if (objInGroup != null && objInGroup is GXStructure gxInGroup)
            {
                if (value != null && value.ToString() is string str_)
                {
                    try
                    {
                        switch (format)
                        {
                            case IndicationInGroupDisplayFormat.InputOutput:
                            case IndicationInGroupDisplayFormat.InputOutputInBatteryMode:
                                {
                                    // The numeric value of format is the bit position, so the two
                                    // input/output formats change different bits of the same
                                    // element.
                                    byte relayType = (byte)format;

                                    var parameterSetup = JsonSerializer.Deserialize<IndicationInGroupsCEx08[]>(str_);

                                    if (parameterSetup != null)
                                    {
                                        // Element i belongs to enum member i + 1, so index 0 is
                                        // member 1.
                                        for (byte i = 0; i < gxInGroup.Count; i++)
                                        {
                                            byte objN = (byte)(i + 1);

                                            // In battery mode only members listed in
                                            // IndicationInGroupInBatteryModeParameters are
                                            // touched, and all other elements keep their read
                                            // value.
                                            if (Enum.IsDefined(typeof(IndicationInGroupsCEx08), objN)
                                                && (
                                                (format == IndicationInGroupDisplayFormat.InputOutputInBatteryMode && IndicationInGroupsCEx08Settings.IndicationInGroupInBatteryModeParameters.Contains((IndicationInGroupsCEx08)objN))
                                                || (format == IndicationInGroupDisplayFormat.InputOutput))
                                                )
                                            {
                                                // Если параметр относится к определенному типу, получаем соответствующее значение
                                                if (Enum.GetValues<IndicationInGroupsCEx08>().Any((a) => (byte)a == objN))
                                                {
                                                    byte v = (byte)gxInGroup[i];

                                                    // A listed member gets 1 and an omitted one gets 0,
                                                    // so the JSON array is the complete set to enable.
                                                    // With JSON [2] on three elements, index 1 gets 1
                                                    // and indexes 0 and 2 get 0, if their members are
                                                    // defined and allowed.
                                                    SetBitValue(ref v, relayType, (byte)(parameterSetup.Any((a) => (byte)a == objN) ? 1 : 0));

                                                    gxInGroup[i] = v;
                                                }
                                            }
                                        }
                                    }
                                    else
                                        error = string.Format(GetLocalizedString(LocaleResources.Log_WriteValueInvalid), format);
                                    break;
                                }
                            case IndicationInGroupDisplayFormat.ButtonMode:
                                {
                                    var message = JsonSerializer.Deserialize<IndicationInGroupsCEx08_ButtonModeDTO>(str_);

                                    if (message != null)
                                    {
                                        var val = message.Settings;

                                        for (byte i = 0; i < gxInGroup.Count; i++)
                                        {
                                            var elementValue = gxInGroup[i];
                                            byte objN = (byte)(i + 1);

                                            // An element is left unchanged if it doesn't parse as
                                            // a byte, has no entry in Settings, or its GroupNumber
                                            // is above 15, the largest value four bits hold.
                                            if (byte.TryParse(elementValue.ToString(), out byte value_) && Enum.IsDefined(typeof(IndicationInGroupsCEx08), objN)
                                            && val.ContainsKey((IndicationInGroupsCEx08)objN)
                                            && val[(IndicationInGroupsCEx08)objN].GroupNumber <= 15)
                                            {
                                                // GroupNumber 5 with GroupN true and Group1 false
                                                // gives 0101 in bits 0–3, 1 in bit 4 and 0 in bit 5,
                                                // which is 21 (0x15) when starting from zero.
                                                SetBitValue(ref value_, 0, 4, val[(IndicationInGroupsCEx08)objN].GroupNumber);

                                                SetBitValue(ref value_, 4, (byte)(val[(IndicationInGroupsCEx08)objN].GroupN ? 1 : 0));

                                                SetBitValue(ref value_, 5, (byte)(val[(IndicationInGroupsCEx08)objN].Group1 ? 1 : 0));

                                                gxInGroup[i] = value_;
                                            }
                                        }
                                    }
                                    else
                                        error = string.Format(GetLocalizedString(LocaleResources.Log_WriteValueInvalid), format);
                                    break;
                                }
                            default:
                                {
                                    error = string.Format(GetLocalizedString(LocaleResources.Log_WriteValueInvalid), format);
                                    break;
                                }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Bad JSON lands here, so nothing is written and the method ends in the
                        // throw below.
                        _runtime.HandleException(ex);
                        error = ex.Message;
                    }

                    if (string.IsNullOrWhiteSpace(error))
                    {
                        // The full edited structure goes out in one write.
                        return await _dlms.DlmsWrite(dlmsObj.DlmsObjectInfo.LogicalName, dlmsObj.DlmsObjectInfo.Index, dlmsObj.DlmsObjectInfo.ObjectClass, gxInGroup, dlmsObj.DlmsObjectInfo.DataType, ct);
                    }
                }
            }

            var log = string.Format(GetLocalizedString(LocaleResources.Log_WriteError), dlmsObj.Symbol, error);

            _runtime.LogError(log);

            throw new UnsupportedDataException(log);
        }

        private async Task<bool> WriteInitiativeMessagesOutputCause(MapObject dlmsObj, object? value, CancellationToken ct)
        {
            if (value != null && value is string value_string)
            {
                // Enum.TryParse accepts member names and numeric strings; anything else ends in
                // the throw with an empty detail.
                if (Enum.TryParse(value_string, out InitiativeMessagesOutputCause initiativeMessagesOutputCause))
                {
                    return await _dlms.DlmsWrite(dlmsObj.DlmsObjectInfo.LogicalName, dlmsObj.DlmsObjectInfo.Index, dlmsObj.DlmsObjectInfo.ObjectClass, new GXEnum((byte)initiativeMessagesOutputCause), dlmsObj.DlmsObjectInfo.DataType, ct);
                }
            }

            var error = string.Format(GetLocalizedString(LocaleResources.Log_WriteError), dlmsObj.Symbol, string.Empty);

            _runtime.LogError(error);

            throw new UnsupportedDataException(error);
        }

        private async Task<bool> WriteRelaySignalContactState(MapObject mapObject, object? value, CancellationToken ct)
        {
            // Invalid JSON makes JsonSerializer throw a JsonException, which isn't caught here.
            if (value != null && value.ToString() is string str_ && JsonSerializer.Deserialize<SignalRelayContactStateDTO>(str_) is SignalRelayContactStateDTO message_ && message_ != null)
            {
                // CheckDio runs before any read, and a rejection throws
                // CommandCantBeExecutedException, not UnsupportedDataException.
                var (status, dioError) = await CheckDio(GetRelayStateName(message_.Relay));

                if (!status)
                {
                    _runtime.LogError(dioError);

                    throw new CommandCantBeExecutedException(dioError);
                }

                // The relay's numeric value is the bit index in the state byte.
                var relayObjectType = (byte)message_.Relay;
                var relayObjectValue = message_.State;

                var readResult = await ReadStateDlms(mapObject.Symbol, ct);

                // A null or non-byte read result drops to the throw below.
                if (byte.TryParse(readResult?.ToString(), out var curState))
                {
                    var newState = curState;

                    // From curState 5 (0b101), relay 1 set true gives 7, and relay 2 set false
                    // gives 1.
                    if (relayObjectValue)
                        newState |= (byte)(1 << relayObjectType);
                    else
                        newState &= (byte)~(1 << relayObjectType);

                    return await _dlms.DlmsWrite(mapObject.DlmsObjectInfo.LogicalName, mapObject.DlmsObjectInfo.Index, mapObject.DlmsObjectInfo.ObjectClass, newState, mapObject.DlmsObjectInfo.DataType, ct);
                }
            }

            var error = string.Format(GetLocalizedString(LocaleResources.Log_WriteError), mapObject.SymbolObject, string.Format(GetLocalizedString(LocaleResources.Log_WriteValueInvalid), value));

            _runtime.LogError(error);

            throw new UnsupportedDataException(error);
        }

        /// <summary>
        /// It takes the DlmsObject itself, not the MapObject, which is why the error names a fixed
        /// symbol.
        /// </summary>
        private async Task<bool> WriteSettingTimeSynchronizationMode(MapObject.DlmsObject dlmsObj, object? value, CancellationToken ct)
        {
            if (value != null && value is string value_string)
            {
                if (Enum.TryParse(value_string, out SettingTimeSynchronizationMode settingUpTimeSynchronizationMode))
                {
                    return await _dlms.DlmsWrite(dlmsObj.LogicalName, dlmsObj.Index, dlmsObj.ObjectClass, new GXEnum((byte)settingUpTimeSynchronizationMode), dlmsObj.DataType, ct);
                }
            }

            var error = string.Format(GetLocalizedString(LocaleResources.Log_WriteError), "ST_SETTING_UP_TIME_SYNCHRONIZATION_MODE", string.Empty);

            _runtime.LogError(error);

            throw new UnsupportedDataException(error);
        }

        /// <summary>
        /// No member has an explicit value, so they number 0, 1 and 2.
        /// </summary>
        internal enum ProfileSelectorType
        {
            ByPeriod,
            ByIndex,
            All,
        }
    }
}
