using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Cloud.Primitives.Exchange.IndicationSetup;
using Oblatia.Cloud.Primitives.Exchange.RegisterMonitor;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Properties;
using Gurux.DLMS;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore;

public partial class DlmsDeviceComm
{
    #region States

    /// <summary>
    /// Считывание состояния устройства
    /// </summary>
    public async Task<HighVoltageDeviceStateDTO> ReadHighVoltageDeviceState(CancellationToken ct)
    {
        var stateSymbol = "ST_SYNCHRONIZATION_BLOCK_STATUS";
        var blockState = await ReadStateDlms(stateSymbol, ct);
        if (ushort.TryParse(blockState?.ToString(), out var state))
        {
            // Every flag value is ORed into one mask; for flags 0x01, 0x02 and 0x10 the mask is
            // 0x13.
            var allStates = Enum.GetValues(typeof(MeasuringModuleStateFlags)).Cast<ushort>().Aggregate((current, next) => (ushort)(current | next));
            // A raw value with any bit outside the union of the defined flags is rejected as
            // unsupported rather than partly decoded.
            if ((state & allStates) == state)
            {
                var mState = (MeasuringModuleStateFlags)state;
                var values = Enum.GetValues(typeof(MeasuringModuleStateFlags))
                    .Cast<MeasuringModuleStateFlags>()
                    .Where(x => (mState & x) > 0)
                    .Select(x => x.ToString())
                    .ToList();
                var dict = new Dictionary<MeasuringModule, MeasuringModuleStateDescription>();
                foreach (var mm in Enum.GetValues<MeasuringModule>())
                {
                    // A flag belongs to a module when its name starts with the module name, so one
                    // module name that is a prefix of another would take its flags as well.
                    var mmValues = values.Where(w => w.StartsWith(mm.ToString()));
                    // Each of the four lines is decided by a substring of the flag name, so a flag
                    // whose name holds "On", "Err", "Reg" or "Fail" anywhere counts for that line.
                    var description = (mmValues.Any(a => a.Contains("On")) ? GetLocalizedString(Resources.MM_On_Ok) : GetLocalizedString(Resources.MM_On_No))
                                    + "\n" + (mmValues.Any(a => a.Contains("Err")) ? GetLocalizedString(Resources.MM_Err_Ok) : GetLocalizedString(Resources.MM_Err_No))
                                    + "\n" + (mmValues.Any(a => a.Contains("Reg")) ? GetLocalizedString(Resources.MM_Reg_Ok) : GetLocalizedString(Resources.MM_Reg_No))
                                    + "\n" + (mmValues.Any(a => a.Contains("Fail")) ? GetLocalizedString(Resources.MM_Fail_Ok) : GetLocalizedString(Resources.MM_Fail_No));

                    // The module prefix is stripped from the flag names; a module with no set
                    // flags still gets an entry with an empty array and the four "no" lines.
                    dict.Add(mm, new MeasuringModuleStateDescription(mmValues.Select(s => s.Replace($"{mm}_", "")).ToArray(), description));
                }

                // The two capacitor flags form a two-bit value: charge starting adds 2 and charge
                // adds 1, so both set gives 3.
                byte sinchronizationRegime = 0;
                if (mState.HasFlag(MeasuringModuleStateFlags.CapacitorModuleState_ChargeStarting))
                {
                    sinchronizationRegime += 2;
                }
                if (mState.HasFlag(MeasuringModuleStateFlags.CapacitorModuleState_Charge))
                {
                    sinchronizationRegime++;
                }

                // The 0..3 value is cast to NetworkSinchronization with no range check.
                return new HighVoltageDeviceStateDTO(dict, (NetworkSinchronization)sinchronizationRegime);
            }
        }


        // Reached when the value is null, not a ushort, or carries unknown bits.
        var error = string.Format(GetLocalizedString("Log_UnknownValueReceived"), stateSymbol, blockState);
        _runtime.LogError(error);

        throw new UnsupportedDataException(error, true);
    }

    #endregion

    #region Indication

    /// <summary>
    /// Считывание режима индикатора
    /// </summary>
    public async Task<LcdBacklightModeDTO> ReadIndicationBacklightMode(CancellationToken ct)
    {
        var obj = await ReadStateDlms("ST_INDICATION_BACKLIGHT_MODE", ct);
        if (obj != null && byte.TryParse(obj.ToString(), out var modeByte))
        {
            // The low two bits give the inactivity mode, 0 to 3; higher bits are ignored here.
            var mode = modeByte & 3;
            byte backlightPosition = 2;
            // Bit 2 of the byte gives the backlight mode, so it is 0 or 1; for 0x06 the mode is 2
            // and the backlight is 1.
            var backlightMode = (byte)((modeByte & (byte)Math.Pow(2, backlightPosition)) >> backlightPosition);

            return new LcdBacklightModeDTO(
                (LcdOperationModeWhenButtonsInactivity)mode,
                (LcdBacklight)backlightMode);
        }

        var error = string.Format(GetLocalizedString("Log_UnknownValueReceived"), "ST_INDICATION_BACKLIGHT_MODE", obj);
        _runtime.LogError(error);

        throw new UnsupportedDataException(error, true);
    }

    /// <summary>
    /// Чтение параметров индикации установленной группы
    /// </summary>
    public async Task<string?> ReadIndicationParametersInGroup(string stateSymbol, IndicationInGroupDisplayFormat format, CancellationToken ct)
    {
        var errorMessage = string.Empty;
        var list = new List<IndicationInGroupsCEx08>();

        var state = await ReadStateDlms(stateSymbol, ct);
        if (state != null && state is GXStructure gXStructure)
        {
            switch (format)
            {
                case IndicationInGroupDisplayFormat.Aversive:
                case IndicationInGroupDisplayFormat.AnsweringButtonPressAversive:
                    // The format value doubles as the bit position checked in every element byte.
                    var position = (byte)format;

                    for (byte i = 0; i < gXStructure.Count; i++)
                    {
                        var value = gXStructure[i];
                        // Structure elements are numbered from 1, so element 0 maps to indication
                        // parameter 1.
                        var key = (byte)(i + 1);

                        try
                        {
                            // An element is taken only if its bit for this format is set and its
                            // index is a defined parameter; other elements are skipped silently.
                            if (byte.TryParse(value.ToString(), out var modeByte) &&
                                ((modeByte & (byte)Math.Pow(2, position)) >> position) == 1 &&
                                Enum.IsDefined(typeof(IndicationInGroupsCEx08), key))
                            {
                                // при батарее - не показываем режим EnabledAnsweringButtonPress
                                if ((format == IndicationInGroupDisplayFormat.Aversive &&
                                     IndicationInGroupsCEx08Settings.IndicationInGroupInBatteryModeParameters.Contains((IndicationInGroupsCEx08)key)) ||
                                    format == IndicationInGroupDisplayFormat.AnsweringButtonPressAversive)
                                {
                                    // In the Aversive format only parameters in the battery-mode
                                    // set are listed; the other format lists every enabled
                                    // parameter.
                                    list.Add((IndicationInGroupsCEx08)key);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            _runtime.HandleException(e);
                            // Only the last exception message is kept; any error makes the whole
                            // read fail after the loop rather than return a partial list.
                            errorMessage = e.Message;
                        }
                    }

                    if (string.IsNullOrWhiteSpace(errorMessage))
                    {
                        return System.Text.Json.JsonSerializer.Serialize(list.ToArray());
                    }
                    // Falling out of the switch with a message leads to the unsupported-data
                    // exception below.
                    break;


                // Отображение показаний в группе по кнопке и изберательный (это разные свойства) с учетом режима работы кнопок
                case IndicationInGroupDisplayFormat.AnsweringButtonPress:
                    var dict = new Dictionary<IndicationInGroupsCEx08, IndicationInGroupsCEx08ButtonModeValue>();

                    for (byte i = 0; i < gXStructure.Count; i++)
                    {
                        var value = gXStructure[i];
                        var key = (byte)(i + 1);

                        try
                        {
                            if (byte.TryParse(value.ToString(), out var modeByte) &&
                                Enum.IsDefined(typeof(IndicationInGroupsCEx08), key))
                            {
                                // Bits 0 to 3 hold the timeout in minutes, bit 4 the aversive flag
                                // and bit 5 the always-show flag; 0x35 gives 5 minutes, aversive,
                                // always shown.
                                var timeoutOnInMinutes = GetBitsFromByte(modeByte, 0, 4);
                                var byteControlIndicationPressButtonParameter = ((modeByte & (byte)Math.Pow(2, 4)) >> 4) == 1;
                                var byteControlIndicationPressButtonAlwaysShow = ((modeByte & (byte)Math.Pow(2, 5)) >> 5) == 1;

                                dict.Add((IndicationInGroupsCEx08)key,
                                    new IndicationInGroupsCEx08ButtonModeValue(
                                        IsAnsweringButtonAllwaysEnabled: byteControlIndicationPressButtonAlwaysShow,
                                        IsAversiveParameter: byteControlIndicationPressButtonParameter,
                                        TimeoutOnInMinutes: timeoutOnInMinutes));
                            }
                        }
                        catch (Exception e)
                        {
                            _runtime.HandleException(e);
                            errorMessage = e.Message;
                        }
                    }

                    if (string.IsNullOrWhiteSpace(errorMessage))
                    {
                        return System.Text.Json.JsonSerializer.Serialize(new IndicationInGroupsCEx08_ButtonModeDTO(dict));
                    }

                    break;

                // Other formats return null without reading a structure error, but only when the
                // device returned a structure.
                default: return null;
            }
        }

        // For a null or non-structure value the message is empty here, since nothing was parsed.
        var error = string.Format(GetLocalizedString("Log_UnknownValueReceived"), stateSymbol, errorMessage);
        _runtime.LogError(error);

        throw new UnsupportedDataException(error, true);
    }

    #endregion

    #region RegisterMonitorSetup

#if false // nothing calls it; it needs RegistersReadingQuality, Colors and EventSolve, which no file holds
    /// <summary>
    /// Считывания реакции устройства на превышение качества электроэнергии
    /// </summary>
    public async Task<MonitorEventsReactionDTO> ReadRegisterMonitorSetupMonitorEventsReaction(CancellationToken cancellationToken)
    {
        var isSingle = false;
        var state = await ReadStateDlms("ST_DEVICE_LIMITS_ONE_REACTION", cancellationToken);
        if (state != null && byte.TryParse(state.ToString(), out var singleByte))
        {
            // Only the value 1 means a single reaction; a missing or unparsable value leaves it
            // false.
            isSingle = singleByte == 1;
        }

        var list = new List<MonitorEventsReaction>();

        foreach (var item in RegistersReadingQuality())
        {
            //1 – не разрешена;
            //2 – разрешена до восстановления;
            //3 – разрешена до следующего прихода;
            //4 – разрешена 1 раз.

            try
            {
                // A failure on one register is handled and that register is left out, so the
                // result may hold fewer entries than registers.
                var quality = await ReadStateDlms(item.Key.GetEnumSymbol(), cancellationToken);
                if (quality != null && byte.TryParse(quality.ToString(), out var qualityByte))
                {
                    var supplyCutEnabled = false;
                    if (item.Value.Item1 == RelayType.SupplyCutOff)
                    {
                        // The supply-cut flag is read only for cut-off relays; for other relay
                        // types it stays false.
                        var supplyCutOff = await ReadStateDlms("DioRelaySupplyCutEvent", cancellationToken);
                        if (supplyCutOff != null && byte.TryParse(supplyCutOff.ToString(), out var supplyCutOffByte))
                        {
                            supplyCutEnabled = supplyCutOffByte == 1;
                        }
                    }

                    // The monitoring settings are read again for every register, and the same
                    // colors go to each entry.
                    var resStatesBytes = await ReadStateDlms("ST_REGISTERS_MONITORING_SETTINGS", cancellationToken);
                    if (resStatesBytes != null && resStatesBytes is GXStructure gXStructure)
                    {
                        var color = new Colors();
                        foreach (var color_item in gXStructure)
                        {
                            // Elements that do not parse as a byte are dropped, so the color list
                            // can be shorter than the structure.
                            if (byte.TryParse(color_item.ToString(), out var color_value))
                            {
                                color.Add(color_value);
                            }
                        }

                        // A register whose settings are not a structure is left out of the list.
                        list.Add(new MonitorEventsReaction(item.Key, item.Value.Item1, item.Value.Item2,
                                color, (EventSolve)qualityByte, supplyCutEnabled));
                    }
                }
            }
            catch (Exception e)
            {
                _runtime.HandleException(e);
            }
        }

        var result1 = new MonitorEventsReactionDTO(isSingle, list);
        return result1;
    }
#endif

    #endregion
}
