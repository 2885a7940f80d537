/*
 * Converts three meter settings menus between device values and caller-facing DTOs or enum arrays:
 * two-element metering, power threshold monitoring and the indication parameters. Reads fetch a
 * state through ReadStateDlms or ReadStateLocal and decode bits or structure elements into enum
 * names. Writes take the JSON text from value.ToString(). Several of them read the current device
 * value first, change only the requested parts, and pass the result to _dlms.DlmsWrite. Unusable
 * input or replies are logged through _runtime and thrown as UnsupportedDataException. The one
 * exception is a display-time write with no fields, which only logs and returns false.
 */
using Oblatia.Cloud.Functional;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Cloud.Primitives.Exchange.IndicationSetup;
using Oblatia.Cloud.Primitives.Exchange.LimitersAndThresholds;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Classes;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process;
using static Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process.MapObject;
using Gurux.DLMS;
using Gurux.DLMS.Enums;
using System.Text.Json;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore;

/// <summary>
/// Рабочий класс протокола
/// States.cs содержит все методы чтения и записи данных, представленных в виде State-переменных
/// </summary>
public partial class DlmsDeviceComm
{
    #region Меню двухэлементного учета

    /// <summary>
    /// Does a read-modify-write of the settings byte: bits the caller did not mention keep the
    /// value the device currently holds. Every failure falls through to the logged
    /// UnsupportedDataException at the end. That includes a null ToString, a null DTO, an
    /// unreadable or non-byte current value, and an empty Settings dictionary. Malformed JSON is
    /// different: JsonSerializer.Deserialize throws JsonException, so that case never reaches the
    /// localized error.
    /// </summary>
    private async Task<bool> WriteTwoElementMeteringSettings(DlmsObject dlmsObj, object value, CancellationToken ct = default)
    {
        if (value.ToString() is string toWriteStr)
        {
            if (JsonSerializer.Deserialize<TwoElementMeteringSettingsDTO>(toWriteStr) is TwoElementMeteringSettingsDTO toWrite)
            {
                // The current byte is needed as the base for valToSend, so a failed read aborts
                // the whole write instead of sending a partial value.
                if (await ReadStateDlms("ST_TWO_ELEMENT_ACCOUNTING_SETTINGS", ct) is object val && byte.TryParse(val.ToString(), out byte valByte))
                {
                    var twoElementSettings = ParseTwoElementMeteringSettings(valByte);

                    Dictionary<TwoElementMeteringSettings, byte> unchanged = [];
                    Dictionary<TwoElementMeteringSettings, byte> changed = [];
                    // Sorts each setting into requested byte codes and current byte codes,
                    // matching names case-insensitively. Requested values come from the DTO and
                    // current values come from the decoded byte.
                    foreach (var item in Enum.GetValues<TwoElementMeteringSettings>())
                    {
                        if (toWrite.Settings.ContainsKey(item))
                        {
                            var enumType = item.GetType();
                            if (Enum.TryParse(item.GetType(), toWrite.Settings[item], true, out var resObj) && byte.TryParse(resObj.ToString(), out var resByte))
                            {
                                changed.Add(item, resByte);

                            }
                        }
                        else
                        {
                            if (twoElementSettings.Settings.ContainsKey(item) && Enum.TryParse(item.GetType(), twoElementSettings.Settings[item], true, out var resObj) && byte.TryParse(resObj.ToString(), out var resByte))
                            {
                                unchanged.Add(item, resByte);
                            }
                        }
                    }

                    var valToSend = valByte;
                    // An empty Settings dictionary skips the write and ends in the error path
                    // below.
                    if (toWrite.Settings.Any())
                    {
                        // For each of the four settings present in the request, the setting's own
                        // numeric enum value serves as the bit index and the parsed option value
                        // as the bit. A name that does not parse leaves that bit as read from the
                        // device.
                        if (toWrite.Settings.ContainsKey(TwoElementMeteringSettings.ActiveEnergyMeteringWithloadDisconnected)
                            && Enum.TryParse(typeof(ActiveEnergyMeteringWithloadDisconnected), toWrite.Settings[TwoElementMeteringSettings.ActiveEnergyMeteringWithloadDisconnected], out object? withLoadDisconnected))
                        {
                            SetBitValue(ref valToSend, (byte)TwoElementMeteringSettings.ActiveEnergyMeteringWithloadDisconnected, (byte)withLoadDisconnected);
                        }
                        if (toWrite.Settings.ContainsKey(TwoElementMeteringSettings.PowerBalanceMonitoring)
                            && Enum.TryParse(typeof(PowerBalanceMonitoring), toWrite.Settings[TwoElementMeteringSettings.PowerBalanceMonitoring], out object? balanceMonitoring))
                        {
                            SetBitValue(ref valToSend, (byte)TwoElementMeteringSettings.PowerBalanceMonitoring, (byte)balanceMonitoring);
                        }
                        if (toWrite.Settings.ContainsKey(TwoElementMeteringSettings.PowerBalanceMonitoringRange)
                            && Enum.TryParse(typeof(PowerBalanceMonitoringRange), toWrite.Settings[TwoElementMeteringSettings.PowerBalanceMonitoringRange], out object? balanceMonitoringRange))
                        {
                            SetBitValue(ref valToSend, (byte)TwoElementMeteringSettings.PowerBalanceMonitoringRange, (byte)balanceMonitoringRange);
                        }
                        if (toWrite.Settings.ContainsKey(TwoElementMeteringSettings.PowerImbalanceMetering)
                            && Enum.TryParse(typeof(PowerImbalanceMetering), toWrite.Settings[TwoElementMeteringSettings.PowerImbalanceMetering], out object? imbalanceMetering))
                        {
                            SetBitValue(ref valToSend, (byte)TwoElementMeteringSettings.PowerImbalanceMetering, (byte)imbalanceMetering);
                        }

                        return await _dlms.DlmsWrite(dlmsObj.LogicalName, dlmsObj.Index, dlmsObj.ObjectClass, valToSend, dlmsObj.DataType, ct);
                    }
                }
            }
        }

        var errStr = string.Format(GetLocalizedString("Log_WriteError"), "ST_TWO_ELEMENT_ACCOUNTING_SETTINGS", value);
        _runtime.LogError(errStr);
        throw new UnsupportedDataException(errStr);

    }

    /// <summary>
    /// Decodes bits 0, 1, 2 and 4 into option names; bit 3 and bits above 4 are not read. Example:
    /// 0x15 (binary 10101) gives bit 0 = 1, bit 1 = 0, bit 2 = 1, bit 4 = 1. Each bit is cast to
    /// its option enum, so the name is whatever member has value 0 or 1.
    /// </summary>
    private TwoElementMeteringSettingsDTO ParseTwoElementMeteringSettings(byte val)
    {
        Dictionary<TwoElementMeteringSettings, string> result = [];

        byte currOrder = 0x00;
        // Masks the single bit at currOrder and shifts it down, so resValue is always 0 or 1.
        byte resValue = (byte)(((val & (1 << currOrder)) >> currOrder));
        result.Add(TwoElementMeteringSettings.PowerBalanceMonitoringRange, ((PowerBalanceMonitoringRange)resValue).ToString());

        currOrder = 0x01;
        resValue = (byte)(((val & (1 << currOrder)) >> currOrder));
        result.Add(TwoElementMeteringSettings.PowerImbalanceMetering, ((PowerImbalanceMetering)resValue).ToString());

        currOrder = 0x02;
        resValue = (byte)(((val & (1 << currOrder)) >> currOrder));
        result.Add(TwoElementMeteringSettings.PowerBalanceMonitoring, ((PowerBalanceMonitoring)resValue).ToString());

        currOrder = 0x04;
        resValue = (byte)(((val & (1 << currOrder)) >> currOrder));
        result.Add(TwoElementMeteringSettings.ActiveEnergyMeteringWithloadDisconnected, ((ActiveEnergyMeteringWithloadDisconnected)resValue).ToString());

        return new(result);
    }

    #endregion

    #region Меню мониторинга порогов

    /// <summary>
    /// Чтение объекта мониторинга лимитов и порогов
    /// </summary>
    private async Task<LimiterPowerMonitoredValue> ReadPowerMonitor(CancellationToken ct = default)
    {
        // The local state holds a logical name, which is matched against map entries whose
        // SymbolObject is a MeasTag.
        const string stateSymbol = "LIMITER_MONITOR_ACTIV_POWER";
        var monitorObject = await ReadStateLocal(stateSymbol, ct);
        // Only the first matching MeasTag counts. Its PhysType has every "PHT_" removed before
        // parsing, so a PhysType of "PHT_X" is parsed as "X".
        if (_mapPocess.MapObjects.FirstOrDefault(s => s.SymbolObject is MapObject.MeasTag
           && s.DlmsObjectInfo.LogicalName == monitorObject) is MapObject mapObj
           && mapObj.SymbolObject is MapObject.MeasTag measObj
           && Enum.TryParse(measObj.PhysType.Replace("PHT_", ""), out LimiterPowerMonitoredValue powerMonitorResult))
        {
            return powerMonitorResult;
        }
        // Covers both a logical name with no MeasTag entry and a PhysType that is not a
        // LimiterPowerMonitoredValue name.
        var errStr = string.Format(GetLocalizedString("Log_UnknownValueReceived"), stateSymbol, monitorObject);
        _runtime.LogError(errStr);
        throw new UnsupportedDataException(errStr);
    }

    /// <summary>
    /// Запись объекта мониторинга лимитов и порогов
    /// </summary>
    private async Task<bool> WritePowerMonitor(MapObject dlmsObj, object value, CancellationToken ct = default)
    {
        // errStr stays empty unless the version check fails, which lets the code below pick
        // between the not-supported message and the generic write error.
        string errStr = string.Empty;
        // Writing is allowed only when the device SPODES version equals the Version_40
        // description, compared case-insensitively.
        if (string.Compare(_version.Spodes, SupportedSpodesVersions.Version_40.GetDescription(), true) != 0)
        {
            errStr = GetLocalizedString("Log_MethodIsNotSupport") + ", SPODES - " + _version.Spodes;
        }
        else
        {
            if (Enum.TryParse(value.ToString(), out LimiterPowerMonitoredValue powerMonitorValue))
            {
                // Puts back the "PHT_" prefix that ReadPowerMonitor strips, so both methods use
                // the same physical-type naming.
                return await WriteLimiterMonitor(dlmsObj.Symbol, $"PHT_{powerMonitorValue}", ct);
            }
        }
        if (string.IsNullOrEmpty(errStr))
        {
            errStr = string.Format(GetLocalizedString("Log_WriteError"), dlmsObj.Symbol, value);
        }
        _runtime.LogError(errStr);
        throw new UnsupportedDataException(errStr);
    }

    #endregion

    #region Меню параметров индикации ЛИО

    /// <summary>
    /// Чтение и преобразование состояния ST_INDICATION_DISPLAY_TIME
    /// </summary>
    private async Task<IndicationDisplayTimeDTO> ReadIndicationDisplayTime(CancellationToken ct = default)
    {
        // The state is expected to be a two-element structure. As WriteIndicationDisplayTime
        // assigns them, index 0 is the auto-mode time and index 1 the battery-power time.
        var val = await ReadStateDlms("ST_INDICATION_DISPLAY_TIME", ct);
        // Both elements must parse as bytes; any other shape or value is logged and thrown.
        if (val is GXStructure valStruct && valStruct.Count == 2 && byte.TryParse(valStruct[0].ToString(), out byte valByte1) && byte.TryParse(valStruct[1].ToString(), out byte valByte2))
        {
            return new(valByte1, valByte2);
        }

        var errStr = string.Format(GetLocalizedString("Log_UnknownValueReceived"), "ST_INDICATION_DISPLAY_TIME", val);
        _runtime.LogError(errStr);
        throw new UnsupportedDataException(errStr);
    }

    /// <summary>
    /// Формирование состояния ST_INDICATION_DISPLAY_TIME
    /// </summary>
    private async Task<bool> WriteIndicationDisplayTime(MapObject dlmsObj, object value, CancellationToken ct = default)
    {
        if (value.ToString() is string toWriteStr)
        {
            if (JsonSerializer.Deserialize<IndicationDisplayTimeDTO>(toWriteStr) is IndicationDisplayTimeDTO toWrite)
            {
                // A request with neither field set is rejected with a logged message and false,
                // without touching the device or throwing.
                if (toWrite.InModeAuto == null && toWrite.InBatteryPower == null)
                {
                    _runtime.LogError(string.Format(GetLocalizedString("Log_WriteValueInvalid"), "-"));
                    return false;
                }
                // Reads the current structure so that a field left null keeps its device value
                // when the whole structure is written back.
                if (await ReadStateDlms("ST_INDICATION_DISPLAY_TIME", ct) is object val
                    && val is GXStructure valStruct && valStruct.Count == 2)
                {
                    // Each non-null field replaces only its own element of the structure read from
                    // the device.
                    if (toWrite.InModeAuto != null)
                    {
                        valStruct[0] = toWrite.InModeAuto;
                    }
                    if (toWrite.InBatteryPower != null)
                    {
                        valStruct[1] = toWrite.InBatteryPower;
                    }
                    return await _dlms.DlmsWrite(dlmsObj.DlmsObjectInfo.LogicalName, dlmsObj.DlmsObjectInfo.Index, dlmsObj.DlmsObjectInfo.ObjectClass, valStruct, dlmsObj.DlmsObjectInfo.DataType, ct);
                }
            }
        }

        var errStr = string.Format(GetLocalizedString("Log_WriteError"), "ST_INDICATION_DISPLAY_TIME", value);
        _runtime.LogError(errStr);
        throw new UnsupportedDataException(errStr);
    }

    /// <summary>
    /// Чтение состояния ST_INDICATION_IN_BATTERY и преобразование результата в массив типов IndicationInBatteryPowered
    /// </summary>
    private async Task<IndicationInBatteryPoweredMode[]> ReadIndicationParametersInBatteryMode(string stateSymbol, CancellationToken ct = default)
    {
        if (await ReadStateDlms(stateSymbol, ct) is object val
            && val.ToString() is string valStr
            && ushort.TryParse(valStr, out var indVal))
        {
            // Builds a mask of every defined flag. Cast<ushort> unboxes the enum values, so this
            // depends on the enum's underlying type being ushort.
            var maxVal = Enum.GetValues(typeof(IndicationInBatteryPoweredMode)).Cast<ushort>().Aggregate((current, next) => (ushort)(current | next));
            // Rejects any reply with bits outside the mask. Example: with flags 0x1, 0x2 and 0x4
            // the mask is 0x7, so 8 is refused and 5 is accepted.
            if ((indVal & maxVal) == indVal)
            {
                // Returns each non-zero member whose bits are all set. With flags 0x1, 0x2 and
                // 0x4, a reply of 5 yields the 0x1 and 0x4 members, and a reply of 0 yields an
                // empty array.
                return Enum.GetValues(typeof(IndicationInBatteryPoweredMode)).Cast<IndicationInBatteryPoweredMode>()
                    .Where(v => Convert.ToInt64(v) != 0 && ((IndicationInBatteryPoweredMode)indVal).HasFlag(v)).ToArray();
            }
        }
        // The error message carries an empty value rather than the received one.
        var errStr = string.Format(GetLocalizedString("Log_UnknownValueReceived"), stateSymbol, "");
        _runtime.LogError(errStr);
        throw new UnsupportedDataException(errStr);
    }

    /// <summary>
    /// Запись состояния ST_INDICATION_IN_BATTERY
    /// </summary>
    private async Task<bool> WriteIndicationParametersInBatteryMode(MapObject dlmsObj, object value, CancellationToken ct = default)
    {
        // Unlike the other writers, this one accepts a null value, which ends in the error below.
        if (value?.ToString() is string valueStr)
        {
            if (JsonSerializer.Deserialize<IndicationInBatteryPoweredMode[]>(valueStr) is IndicationInBatteryPoweredMode[] inBatteryVal)
            {
                // Reverses ReadIndicationParametersInBatteryMode by ORing the masks together. An
                // empty array writes 0, and duplicate entries change nothing.
                ushort valueToWrite = 0;
                foreach (var item in inBatteryVal)
                {
                    valueToWrite |= (ushort)item;
                }
                return await _dlms.DlmsWrite(dlmsObj.DlmsObjectInfo.LogicalName, dlmsObj.DlmsObjectInfo.Index, dlmsObj.DlmsObjectInfo.ObjectClass, valueToWrite, dlmsObj.DlmsObjectInfo.DataType, ct);
            }
        }
        var errStr = string.Format(GetLocalizedString("Log_WriteError"), dlmsObj.Symbol, "");
        _runtime.LogError(errStr);
        throw new UnsupportedDataException(errStr);
    }

    /// <summary>
    /// Чтение состояния ST_INDICATION_GROUP_CEX07_SET и преобразование результата в формат IndicationParametersInGroupsCEx07DTO
    /// </summary>
    private async Task<IndicationInGroupsCEx07> ReadIndicationParametersInGroupsCEx07(string stateSymbol, CancellationToken ct = default)
    {
        var val = await ReadStateDlms(stateSymbol, ct);
        if (val is GXStructure valStruct)
        {
            Dictionary<IndicationInGroupsSet, string[]> resultVal = [];
            // Each group's numeric enum value is used as its index into the structure. Groups
            // whose index lies past the end of the reply are left out of the result instead of
            // failing.
            foreach (var item in Enum.GetValues<IndicationInGroupsSet>())
            {
                var itemIndex = (byte)item;
                if (valStruct.Count > itemIndex)
                {
                    // Convert.ToByte throws on an element outside 0..255, and that exception is
                    // not caught here.
                    var resValArray = GetIndicationGroupValues(item, Convert.ToByte(valStruct[(int)itemIndex]));
                    resultVal.Add(item, resValArray);
                }
            }
            return new(resultVal);

        }
        var errStr = string.Format(GetLocalizedString("Log_UnknownValueReceived"), stateSymbol, val);
        _runtime.LogError(errStr);
        throw new UnsupportedDataException(errStr);
    }

    /// <summary>
    /// Chooses the flag enum for a group's byte. A group with no case yields an empty array.
    /// </summary>
    private string[] GetIndicationGroupValues(IndicationInGroupsSet group, byte groupValue)
    {
        switch (group)
        {
            case IndicationInGroupsSet.Group1:
                return GetIndicationAbstractGroupValues<IndicationInGroupsCEx07_Group1>(groupValue);
            case IndicationInGroupsSet.Group2:
                return GetIndicationAbstractGroupValues<IndicationInGroupsCEx07_Group2>(groupValue);
            case IndicationInGroupsSet.Group3:
                return GetIndicationAbstractGroupValues<IndicationInGroupsCEx07_Group3>(groupValue);
            case IndicationInGroupsSet.Group4:
                return GetIndicationAbstractGroupValues<IndicationInGroupsCEx07_Group4>(groupValue);
            case IndicationInGroupsSet.Group5:
                return GetIndicationAbstractGroupValues<IndicationInGroupsCEx07_Group5>(groupValue);
            case IndicationInGroupsSet.Group6:
                return GetIndicationAbstractGroupValues<IndicationInGroupsCEx07_Group6>(groupValue);
            default:
                return [];
        }
    }

    /// <summary>
    /// Here a member's numeric value is a bit index, unlike the battery-mode enum, where values are
    /// masks. Example: groupValue 0b00000101 with members valued 0, 1 and 2 returns the names of
    /// members 0 and 2.
    /// </summary>
    private string[] GetIndicationAbstractGroupValues<T>(byte groupValue) where T : struct, Enum
    {
        List<string> result = [];
        // Any exception, such as a member value too large for Convert.ToByte, is swallowed. In
        // that case only the names collected before it are returned.
        try
        {
            foreach (T item in Enum.GetValues<T>())
            {
                if (GetBitValue(groupValue, Convert.ToByte(item)) == 1)
                {
                    result.Add(item.ToString());
                }
            }
        }
        catch (Exception) { }
        return [.. result];
    }

    #endregion

}
