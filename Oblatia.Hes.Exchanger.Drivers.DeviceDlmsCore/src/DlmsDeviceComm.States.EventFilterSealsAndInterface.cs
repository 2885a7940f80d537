using Oblatia.Hes.Exchanger.Core.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Cloud.Primitives.Exchange.Seal;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Gurux.DLMS.Enums;
using Oblatia.Cloud.Primitives.Exchange.SecureSetup;
using System.Text.Json;
using Oblatia.Cloud.Primitives.Exchange.IndicationSetup;
using Oblatia.Cloud.Primitives.Exchange.RegisterMonitor;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using System.Net.NetworkInformation;
using Gurux.DLMS.Objects;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore
{
    public partial class DlmsDeviceComm
    {

        public async Task<MonitorEventsReactionDTO?> ReadMonitorEventFilter(CancellationToken cancellationToken)
        {
            // The device model is loaded lazily and reused on later calls.
            if (_deviceModel is null)
            {
                await ReadDeviceModel(cancellationToken);
            }

            // Only DIOs flagged as available are checked, in dictionary enumeration order.
            var AvailableDios = _deviceModel?.Dios
                .Where(w => w.Value.Availability)
                .Select(s => s.Key)
                .ToList();

            if (AvailableDios is not null)
            {
                bool findMonitors = false;

                var list = new List<MonitorEventsReaction>();

                foreach (var dioName in AvailableDios)
                {
                    var relaySatate = GetRelayStateName(dioName);
                    // Определение наличия готового к работе монитора 
                    var readThresholdsResult = await ReadStateDlms("ST_REGISTER_MONITOR_THRESOLDS_" + dioName, cancellationToken);

                    // Exactly one element is expected; any other shape skips the threshold checks
                    // for this DIO.
                    if (readThresholdsResult is not null && readThresholdsResult is object[] data && data.Length == 1)
                    {
                        uint thresoldsDataRaw = Convert.ToUInt32(data[0]);
                        // A threshold of 0 marks a monitor ready to work, so its disconnection
                        // event filter is read. If that read or parse fails, control falls through
                        // to the 0x80000000 check, which cannot match, and the DIO is then skipped
                        // or ends the scan.
                        if (thresoldsDataRaw == 0)
                        {
                            var rdc = await ReadStateDlms($"ST_EVENTS_FILTER_DISCONNECTION_{dioName}", cancellationToken);

                            if (rdc is not null && byte.TryParse(rdc.ToString(), out var rawValue))
                            {
                                var monitorEvents = ReadMonitorEventFilter(rawValue);

                                if (monitorEvents is not null)
                                {
                                    var currentActiveReactions = new MonitorEventsReaction(
                                        relaySatate,
                                        monitorEvents
                                        );
                                    list.Add(currentActiveReactions);
                                    findMonitors = true;
                                    continue;
                                }
                            }
                        }
                        // 0x80000000 marks a monitor that is present with no reacting events, so
                        // an empty event list is reported for it.
                        if (thresoldsDataRaw == 0x80000000)
                        {
                            var currentActiveReactions = new MonitorEventsReaction(
                                relaySatate,
                                new List<MonitorEvent>()
                                );
                            list.Add(currentActiveReactions);
                            findMonitors = true;
                        }
                    }
                    // The flag is never reset, so this break only fires while no monitor has been
                    // found yet. If the first available DIO has no usable monitor, scanning stops;
                    // once one is found, later DIOs without a monitor are skipped.
                    if (!findMonitors)
                    {
                        break;
                    }
                }
                // Reaching the error below means the model was unavailable or no DIO had a
                // recognised monitor; an empty list is never returned.
                if (findMonitors)
                {
                    return new MonitorEventsReactionDTO(list);
                }
            }
            var error_msg = string.Format(GetLocalizedString("Log_UnknownValueReceived"), "ST_EVENTS_FILTER", "");
            _runtime.LogError(error_msg);
            throw new UnsupportedDataException(error_msg);
        }


        public async Task<NetworkSinchronization?> ReadPhaseLinkings(CancellationToken ct)
        {
            string dlmsPropNameSwitch = "ST_PHASES_LINKING";

            _ = byte.TryParse((await ReadStateDlms(dlmsPropNameSwitch, ct))?.ToString(), out byte val);

            string error_msg = string.Format(GetLocalizedString("Log_UnknownValueReceived"), "ST_DIO_HW_SWITCH_POSITION_RELAY", dlmsPropNameSwitch);
            _runtime.LogError(error_msg);
            throw new UnsupportedDataException(error_msg);
        }


        public async Task<SealsStateDTO?> ReadSealsCurrentState(CancellationToken ct)
        {
            var value = await ReadStateDlms("ST_SEALS_CURRENT_STATE", ct);

            if (value is not null && byte.TryParse(value.ToString(), out byte val))
            {

                // Bits 2–3 carry the terminal cover seal and bits 0–1 the case seal. For example,
                // 0b00000110 gives terminal cover 1 and case 2.
                var TerminalCoverSeal = (TerminalCoverSeal)((val & 0b00001100) >> 2);
                var CaseSeal = (CaseSeal)(val & 0b00000011);
                // A bit pattern with no matching enum member is treated like an unparsable value
                // and falls through to the exception.
                if (Enum.IsDefined(typeof(TerminalCoverSeal), TerminalCoverSeal) &&
                    Enum.IsDefined(typeof(CaseSeal), CaseSeal))
                {
                    return new SealsStateDTO(
                        CaseSeal,
                        TerminalCoverSeal
                    );
                }
            }

            var error_msg = string.Format(GetLocalizedString("Log_UnknownValueReceived"), "ST_SEALS_CURRENT_STATE", value);
            _runtime.LogError(error_msg);
            throw new UnsupportedDataException(error_msg);
        }

        public async Task<CurrentConnectionInterfaceDTO?> ReadCurrentConnectionInterface(CancellationToken ct)
        {
            var value = await ReadStateDlms("ST_CURRENT_CONNECTION_INTERFACE_PORT", ct);

            if (value is not null && byte.TryParse(value.ToString(), out byte val))
            {
                // The communication channel takes 3 bits starting at position 0.
                var startPosition = 0;
                var length = 2 - startPosition + 1;
                var current_connection_communication_channel = GetBitsFromByte(val, (byte)startPosition, (byte)length);

                // The interface number takes the remaining 5 bits, starting at position 3.
                startPosition += length;
                length = 7 - startPosition + 1;
                var current_connection_interface_number = GetBitsFromByte(val, (byte)startPosition, (byte)length);
                // Both fields must map to defined enum members, otherwise the raw value is logged
                // and rejected.
                if (Enum.IsDefined(typeof(CurrentConnectionCommunicationChannel), (int)current_connection_communication_channel)
                && Enum.IsDefined(typeof(CurrentConnectionInterfaceType), (int)current_connection_interface_number))
                {
                    return new CurrentConnectionInterfaceDTO(
                        (CurrentConnectionCommunicationChannel)(int)current_connection_communication_channel,
                        (CurrentConnectionInterfaceType)(int)current_connection_interface_number
                    );
                }
            }

            var error_msg = string.Format(GetLocalizedString("Log_UnknownValueReceived"), "ST_CURRENT_CONNECTION_INTERFACE_PORT", value);
            _runtime.LogError(error_msg, "ST_CURRENT_CONNECTION_INTERFACE_PORT");
            throw new UnsupportedDataException(error_msg);
        }

        internal async Task<bool> WriteConfiguratorSecureLevel(object value, Map.Process.MapObject.DlmsObject dlmsObj, CancellationToken ct)
        {
            // Names are matched ignoring case, and Enum.TryParse also accepts numeric strings.
            if (Enum.TryParse(value.ToString(), true, out ConfiguratorSecureLevelDTO dto))
            {
                byte val = (byte)dto;
                return await _dlms.DlmsWrite(dlmsObj.LogicalName, dlmsObj.Index, dlmsObj.ObjectClass, val, dlmsObj.DataType, ct);
            }

            var error_msg = string.Format(GetLocalizedString("Log_WriteError"), "ST_CONFIGURATOR_SECURITY_LEVEL", "");
            _runtime.LogError(error_msg);
            throw new UnsupportedDataException(error_msg);
        }
        internal async Task<bool> WriteEnergyAccountingState(EnergyAccountingSettingsDTO energyAccountingSettings, Map.Process.MapObject.DlmsObject dlmsObj, CancellationToken ct)
        {
            // Bit 0 holds the transformation coefficient flag.
            byte val = 0;

            // использование коеффициентов трансформации
            if (energyAccountingSettings.UsingTransformationKoefficients)
            {
                val = 1;
            }
            // направление учета активной энергии
            var energy_direction = (byte)((int)energyAccountingSettings.EnergyDirection << 1);

            val += energy_direction;

            return (await _dlms.DlmsWrite(dlmsObj.LogicalName, dlmsObj.Index, dlmsObj.ObjectClass, val, dlmsObj.DataType, ct));
        }
        internal async Task<bool> WriteIndicationBacklightMode(object value, Map.Process.MapObject dlmsObj, CancellationToken ct)
        {
            if (value.ToString() is not null)
            {
                var Dto = JsonSerializer.Deserialize<LcdBacklightModeDTO>(value.ToString()!);

                if (Dto is not null)
                {
                    // A payload that sets neither field is logged and returns false instead of
                    // throwing.
                    if (Dto.LcdOperationModeWhenButtonsInactivity is not null || Dto.LcdBacklight is not null)
                    {
                        // This is a read-modify-write, so bits the DTO does not mention keep their
                        // current device values. If the read fails, the method ends in the
                        // exception below.
                        if (await ReadStateDlms("ST_INDICATION_BACKLIGHT_MODE", ct) is object _value
                            && byte.TryParse(_value.ToString(), out byte _val))
                        {
                            var val = _val;

                            if (Dto.LcdOperationModeWhenButtonsInactivity is not null)
                            {
                                // Bits 0–1 hold the mode used when the buttons are inactive.
                                SetBitValue(ref val, 0, 2, (byte)Dto.LcdOperationModeWhenButtonsInactivity);
                            }
                            if (Dto.LcdBacklight is not null)
                            {
                                // Bit 2 holds the backlight setting.
                                SetBitValue(ref val, 2, 1, (byte)Dto.LcdBacklight);
                            }

                            return await _dlms.DlmsWrite(dlmsObj.DlmsObjectInfo.LogicalName, dlmsObj.DlmsObjectInfo.Index, dlmsObj.DlmsObjectInfo.ObjectClass, val, dlmsObj.DlmsObjectInfo.DataType, ct);
                        }
                    }
                    else
                    {
                        _runtime.LogError(string.Format(GetLocalizedString("Log_WriteValueInvalid"), "-"));
                        return false;
                    }
                }
            }

            var error_msg = string.Format(GetLocalizedString("Log_WriteError"), "ST_INDICATION_BACKLIGHT_MODE", value);
            _runtime.LogError(error_msg);
            throw new UnsupportedDataException(error_msg);
        }

#if false // nothing calls it; it needs GetElementState, which no file holds
        public async Task<bool> WriteIndicationConfigurationElement(IndicationInGroupDisplayFormat format, object value, Map.Process.MapObject dlmsObj, CancellationToken ct)
        {

            // Only a boxed int is accepted; other types, including numeric strings, are rejected
            // with an exception.
            if (value is int _val && _val >= 0 && _val <= 0b111111)
            {
                // The current byte comes from the state that matches this logical name and display
                // format, so other elements' bits are preserved.
                string state = GetElementState(dlmsObj.DlmsObjectInfo.LogicalName, format);
                if (await ReadStateDlms(state, ct) is object _value2
                            && byte.TryParse(_value2.ToString(), out byte val))
                {
                    // The attribute index selects the bit: index 2 maps to bit 0, index 3 to bit
                    // 1, and so on.
                    SetBitValue(ref val, (byte)(dlmsObj.DlmsObjectInfo.Index - 2), 1, (byte)_val);

                    return await _dlms.DlmsWrite(dlmsObj.DlmsObjectInfo.LogicalName, dlmsObj.DlmsObjectInfo.Index, dlmsObj.DlmsObjectInfo.ObjectClass, val, dlmsObj.DlmsObjectInfo.DataType, ct);
                }
            }

            var error_msg = string.Format(GetLocalizedString("Log_WriteValueInvalid"), value);
            _runtime.LogError(error_msg);
            throw new UnsupportedDataException(error_msg);
        }
#endif
    }
}
