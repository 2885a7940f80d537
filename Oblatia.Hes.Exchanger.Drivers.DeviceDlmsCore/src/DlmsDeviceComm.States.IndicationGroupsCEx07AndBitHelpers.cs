/*
 * Reads and writes meter settings and states that need extra handling around plain DLMS reads and
 * writes, and supplies bit helpers for bytes and words. The indication-groups writer reads the
 * current structure, replaces only the groups named in the JSON input with bit masks built from
 * enum names, then writes the whole structure back. Other writers check the firmware version or a
 * maximum current before writing. Readers turn a freeze-frame profile, clock states and
 * network-quality flags into results. Failures are logged through _runtime and mostly thrown as
 * UnsupportedDataException, with the Soft type where the device model or firmware lacks the
 * object.
 */
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Cloud.Primitives.Exchange.IndicationSetup;
using FreezeFrameCurrentMeasurements = Oblatia.Cloud.Primitives.Exchange.FreezeFrameCurrentMeasurements;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DeviceCommon;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.MapProcess;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process;
using Gurux.DLMS;
using Gurux.DLMS.Enums;
using Gurux.DLMS.Objects;
using Gurux.DLMS.Objects.Enums;
using System.Net.Security;
using System.Text.Json;
using static Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process.MapObject;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore;

public partial class DlmsDeviceComm : Core.Abstractions.Device, Abstracts.IDlmsDevice
{
  /// <summary>
  /// The current structure is read first so that groups missing from the input's Settings keep
  /// their values on the device; only matched groups are overwritten before the single write.
  /// </summary>
  private async Task<bool> WriteIndicationParametersInGroupsCEx07(MapObject dlmsObj, object value, CancellationToken ct = default)
  {
    if (value.ToString() is string data && JsonSerializer.Deserialize<IndicationInGroupsCEx07>(data) is { } toWrite)
    {
      if (await ReadStateDlms(dlmsObj.Symbol, ct) is { } readValue)
      {
        if (readValue is GXStructure readStructure)
        {
          foreach (var group in Enum.GetValues<IndicationInGroupsSet>())
          {
            byte groupKey = (byte)group;

            // The group's numeric value is its element index; for example a group valued 2 is
            // applied only when the read structure has at least 3 elements and Settings has that
            // group.
            if (readStructure.Count > groupKey && toWrite.Settings.ContainsKey(group))
            {
              var groupValues = toWrite.Settings[group];

              // A null mask, from an unknown group or a failed conversion, leaves the element as
              // it was read.
              if (SetGroupValues(group, groupValues) is byte bitMask)
              {
                readStructure[groupKey] = bitMask;
              }
            }
          }

          return await _dlms!.DlmsWrite(dlmsObj.DlmsObjectInfo.LogicalName, dlmsObj.DlmsObjectInfo.Index, dlmsObj.DlmsObjectInfo.ObjectClass, readStructure, dlmsObj.DlmsObjectInfo.DataType, ct);
        }
      }
    }

    // Reached when deserialization gives null, the read returns null, or the read value is not a
    // GXStructure.
    string error = string.Format(GetLocalizedString("Log_WriteError"), dlmsObj.Symbol, value);
    _runtime.LogError(error);
    throw new UnsupportedDataException(error);
  }

  /// <summary>
  /// Maps each known group to its own bit enum, so the same name list can give different bits per
  /// group; any other group gives null.
  /// </summary>
  private byte? SetGroupValues(IndicationInGroupsSet group, string[] groupValues)
  {
    return group switch
    {
      IndicationInGroupsSet.Group1 => SetGroupValues<IndicationInGroupsCEx07_Group1>(groupValues),
      IndicationInGroupsSet.Group2 => SetGroupValues<IndicationInGroupsCEx07_Group2>(groupValues),
      IndicationInGroupsSet.Group3 => SetGroupValues<IndicationInGroupsCEx07_Group3>(groupValues),
      IndicationInGroupsSet.Group4 => SetGroupValues<IndicationInGroupsCEx07_Group4>(groupValues),
      IndicationInGroupsSet.Group5 => SetGroupValues<IndicationInGroupsCEx07_Group5>(groupValues),
      IndicationInGroupsSet.Group6 => SetGroupValues<IndicationInGroupsCEx07_Group6>(groupValues),
      _ => null
    };
  }

  /// <summary>
  /// Each member of T whose name is in groupValue sets the bit at the member's numeric value. For
  /// example, members A = 0 and C = 3 with input ["A", "C"] give 0b0000_1001 = 9. Matching is exact
  /// and case-sensitive, unknown names are ignored, an empty array gives 0, and a conversion
  /// failure gives null.
  /// </summary>
  private byte? SetGroupValues<T>(string[] groupValue) where T : struct, Enum
  {
    try
    {
      byte groupMask = 0;

      foreach (var bitPos in Enum.GetValues<T>())
      {
        if (groupValue.Contains(bitPos.ToString()))
        {
          SetBitValue(ref groupMask, Convert.ToByte(bitPos), 1);
        }
      }

      return groupMask;
    } catch (Exception ){}

    return null;
  }

  /// <summary>
  /// The device model is loaded on demand; the sensor is read when no model is known or the model
  /// reports R10 as false.
  /// </summary>
  private async Task<byte> ReadHfOpeningSensorCurrentState(string stateSymbol, CancellationToken ct = default)
  {
    if (_deviceModel == null)
      await ReadDeviceModel(ct);

    var error = string.Empty;

    // When R10 is true or absent from AdditionalInfo, the object counts as unsupported and a Soft
    // exception is thrown instead of reading.
    if (_deviceModel == null || (_deviceModel.AdditionalInfo.TryGetValue(ModelAdditionalInfo.R10, out bool r10) && !r10))
    {
      // The read value must parse as a byte from 0 to 255; null or anything else is logged and
      // thrown.
      if (byte.TryParse((await ReadStateDlms(stateSymbol, ct))?.ToString(), out byte sensorState))
        return sensorState;

      error = string.Format(GetLocalizedString("Log_UnknownValueReceived"), GetLocalizedString(stateSymbol), "");
      _runtime.LogError(error);
      throw new UnsupportedDataException(error);
    }

    error = string.Format(GetLocalizedString("Log_UnsupportedObject"), GetLocalizedString(stateSymbol));
    _runtime.LogWarning(error);
    throw new UnsupportedDataException(error) { ExeptionType = ExeptionType.Soft };
  }

  /// <summary>
  /// Returns 0 or 1; for example val 0b1010 and bit 1 gives 1. Bits above 7 always give 0 because
  /// the mask is cut to a byte.
  /// </summary>
  private byte GetBitValue(byte val, byte bit) => (byte)((val & (byte)(1 << bit)) >> bit);

  /// <summary>
  /// Same as the byte overload for bits 0 to 31 of a 32-bit value.
  /// </summary>
  private byte GetBitValue(uint val, byte bit) => (byte)((val & (uint)(1 << bit)) >> bit);

  /// <summary>
  /// Extracts a field of length bits starting at startBitIndex. For example, 0b1101_0110 with start
  /// 2 and length 3 shifts to 0b11_0101, masks with 0b111 and returns 0b101 = 5.
  /// </summary>
  private byte GetBitsFromByte(byte sourceByte, int startBitIndex, int length)
  {
    if (startBitIndex < 0 || startBitIndex >= 8)
      throw new ArgumentOutOfRangeException(nameof(startBitIndex), "Must be between 0 and 7.");
    if (length < 1 || length > 8)
      throw new ArgumentOutOfRangeException(nameof(length), "Must be between 1 and 8.");
    if (startBitIndex + length > 8)
      throw new ArgumentException("Start index and length exceed the byte boundary (8 bits).");

    int shifted = sourceByte >> startBitIndex;
    // Mask has 'length' number of ones starting from LSB
    int mask = (1 << length) - 1;

    return (byte)(shifted & mask);
  }

  /// <summary>
  /// Any nonzero bitVal sets the bit and only 0 clears it; for example val 0b0100 with bit 2 and
  /// bitVal 0 becomes 0.
  /// </summary>
  private void SetBitValue(ref byte val, byte bit, byte bitVal)
  {
    if (bitVal == 0)
    {
      val = (byte)(val & ~(1 << bit));

      return;
    }

    val = (byte)(val | (byte)(1 << bit));
  }

  /// <summary>
  /// Copies the low bitsCount bits of bitVal into val from position bit upward, clearing or setting
  /// each one. For example, val 0xFF, bit 4, bitsCount 2 and bitVal 1 set bit 4 and clear bit 5,
  /// giving 0xDF.
  /// </summary>
  private void SetBitValue(ref byte val, byte bit, byte bitsCount, byte bitVal)
  {
    byte start = 0;

    for (int i = bit; i < bit + bitsCount; i++)
    {
      if (((byte)((bitVal & (byte)(1 << start)) >> start)) == 0)
      {
        val = (byte)(val & ~(1 << i));
      }
      else
      {
        val = (byte)(val | (byte)(1 << i));
      }

      start++;
    }
  }

  /// <summary>
  /// Firmware that fails the version check gets a Soft unsupported exception instead of a write.
  /// </summary>
  private async Task<bool> WritePQIMMonitorInterval(MapObject dlmsObj, object value, CancellationToken ct = default)
  {
    var error = string.Empty;

    // This is a string comparison of two-digit padded parts, so it is numeric only while each part
    // has at most two digits. Firmware 14.12 or later passes: V1 counts only when V0 is 14, so
    // 15.05 passes and 14.11 fails.
    if (string.Compare(_version!.Firmware.V0.PadLeft(2, '0'), "14") > 0 ||
      string.Compare(_version!.Firmware.V0.PadLeft(2, '0'), "14") == 0 &&
      string.Compare(_version!.Firmware.V1.PadLeft(2, '0'), "12") >= 0)
    {
      // The value must parse as an unsigned 16-bit number from 0 to 65535 and is written as a
      // ushort.
      if (ushort.TryParse(value.ToString(), out ushort val))
      {
        return await _dlms!.DlmsWrite(dlmsObj.DlmsObjectInfo.LogicalName, dlmsObj.DlmsObjectInfo.Index, dlmsObj.DlmsObjectInfo.ObjectClass, val, dlmsObj.DlmsObjectInfo.DataType, ct);
      }

      error = string.Format(GetLocalizedString("Log_WriteError"), GetLocalizedString(dlmsObj.Symbol), "");
      _runtime.LogError(error);
      throw new UnsupportedDataException(error);
    }

    error = string.Format(GetLocalizedString("Log_UnsupportedObject"), GetLocalizedString(dlmsObj.Symbol)) ?? "";
    _runtime.LogError(error);
    throw new UnsupportedDataException(error) { ExeptionType = ExeptionType.Soft };
  }


  /// <summary>
  /// Unlike the other writers here, failures return false after logging instead of throwing. The
  /// maximum current is read first because the threshold may be at most 120 percent of it. Both
  /// numbers are parsed with float.TryParse, so the current culture decides the decimal separator.
  /// </summary>
  private async Task<bool> Write_ST_CURRENT_THRESHOLD_TO_EXCEED_WITHIN_30_SECOND(MapObject dlmsObj, object value, CancellationToken ct = default)
  {
    var error = string.Empty;

    var maxCurrentString = await ReadState("ST_MAXIMUM_CURRENT", ct);

    if (!float.TryParse(maxCurrentString, out var maxCurrent))
    {
      _runtime.LogError(string.Format(GetLocalizedString("Log_WriteError"), GetLocalizedString(dlmsObj.Symbol), "Log_CurrentMaxIncorrect: " + maxCurrentString));
      return false;
    }

    if (!float.TryParse(value.ToString(), out var thresholdCurrentWithin30Sec))
    {
      _runtime.LogError(
        string.Format("Log_WriteValueInvalid", $"{GetLocalizedString(dlmsObj.Symbol)}: {value}") + " ");
      return false;
    }

    // For example, a maximum of 60 gives 72, so 72 is written and 72.5 is rejected.
    var validThreshold = (maxCurrent * 120) / 100;

    if (thresholdCurrentWithin30Sec <= validThreshold)
    {
      return await _dlms!.DlmsWrite(dlmsObj.DlmsObjectInfo.LogicalName, dlmsObj.DlmsObjectInfo.Index, dlmsObj.DlmsObjectInfo.ObjectClass, thresholdCurrentWithin30Sec, dlmsObj.DlmsObjectInfo.DataType, ct);
    }

    _runtime.LogError(" " + string.Format(GetLocalizedString("Log_CurrentMaxMustBe"), maxCurrent, validThreshold) + " ");

    return false;
  }

  /// <summary>
  /// Returns a flag and a message instead of throwing; isLogging false lets callers skip the
  /// warning but still get the message. The message names the state as CheckAvailableDios gives it
  /// out, or stateName when no model is known.
  /// </summary>
  private async Task<(bool check, string mes)> CheckDio(string stateName, CancellationToken ct = default, bool isLogging = true)
  {
    if (_deviceModel == null)
      await ReadDeviceModel(ct);

    var state = stateName;

    if (_deviceModel == null || !_deviceModel.CheckAvailableDios(stateName, out state))
    {
      var error = string.Format(GetLocalizedString("Log_RelaysUnavailable"), GetLocalizedString(state));

      if (isLogging)
        _runtime.LogWarning(error);

      return (false, error);
    }

    return (true, string.Empty);
  }

  /// <summary>
  /// Capture objects are read from the CURRENT profile before the rows are read from the DT_CURRENT
  /// object tagged with the Sto standard. Element 0 of the result must be the capture list and
  /// element 1 the rows. Each column is matched by position to its capture object and then by
  /// logical name to a map object whose symbol is a measurement item name.
  /// </summary>
  private async Task<FreezeFrameCurrentMeasurements.FreezeFrameCurrentMeasurementsDTO> ReadFreezeFrame(CancellationToken ct = default)
  {
    var profileGenericObj = _mapPocess!.MapObjects.FirstOrDefault(w => w.Symbol == "CURRENT");

    var freezeFrameObj = _mapPocess!.MapObjects.FirstOrDefault(w => (w.Symbol == "DT_CURRENT") && (w.Extended.ContainsKey(ExtendedType.Standart.ToString())) && (w.Extended[ExtendedType.Standart.ToString()] == Standart.Sto.ToString()));

    if (profileGenericObj != null && freezeFrameObj != null)
    {
      await _dlms!.ReadProfileGenericCaptureObjects(profileGenericObj.DlmsObjectInfo.LogicalName, ct);

      object[] captionsAndEntries = await _dlms.ReadProfileGeneric(freezeFrameObj.DlmsObjectInfo.LogicalName, ct, true);

      if(captionsAndEntries[0] is List<GXKeyValuePair<GXDLMSObject, GXDLMSCaptureObject>> capture)
      {
        if (captionsAndEntries[1] is object[][] profileGenericData)
        {
          Dictionary<FreezeFrameCurrentMeasurements.FreezeFrameCurrentMeasurementItem, double> data = new();
          DateTime? datetime = null;

          foreach (object[] row in profileGenericData)
          {
            for (int i = 0; i < row.Length; i++)
            {
              var capt = capture[i];
              var val = row[i];

              var obj = _mapPocess!.MapObjects.FirstOrDefault(x => (x.DlmsObjectInfo.LogicalName == capt.Key.LogicalName) && (Enum.GetNames(typeof(FreezeFrameCurrentMeasurements.FreezeFrameCurrentMeasurementItem)).Contains(x.Symbol)));

              if (obj != null)
              {
                var propVal = Enum.Parse<FreezeFrameCurrentMeasurements.FreezeFrameCurrentMeasurementItem>(obj.Symbol);

                if (propVal == FreezeFrameCurrentMeasurements.FreezeFrameCurrentMeasurementItem.ST_DEVICE_TIME)
                {
                  // The device time column must hold a GXDateTime; it sets the timestamp and is
                  // kept out of the values.
                  if ((GXDateTime)val is { } dateTime)
                    datetime = dateTime.Value.DateTime;

                  continue;
                }

                // Columns whose value does not parse as a double are skipped, so the result may
                // hold fewer items than columns.
                if (double.TryParse(val.ToString(), out var doubleVal))
                {
                  data.Add(propVal, doubleVal);
                }
              }
            }

            // Only the first row is used; with no rows the result has a null time and no values.
            break;
          }

          return new FreezeFrameCurrentMeasurements.FreezeFrameCurrentMeasurementsDTO(datetime, data);
        }
      }
    }

    var error = string.Format(GetLocalizedString("Log_UnknownValueReceived"), "DT_CURRENT", "");
    _runtime.LogError(error);
    throw new UnsupportedDataException(error);
  }

  /// <summary>
  /// Reads through ReadStateLocal, not ReadStateDlms; a null result is logged and thrown.
  /// </summary>
  private async Task<string> ReadClockStatus(CancellationToken ct = default)
  {
    var state = "ST_DEVICE_TIME_STATUS";

    if (await ReadStateLocal(state, ct) is { } value)
      return value.ToString()!;

    var error = string.Format(GetLocalizedString("Log_UnknownValueReceived"), "ST_DEVICE_TIME_STATUS", state);
    _runtime.LogError(error);
    throw new UnsupportedDataException(error);
  }

  /// <summary>
  /// Same pattern as ReadClockStatus for the time source state.
  /// </summary>
  private async Task<string> ReadClockSource(CancellationToken ct = default)
  {
    var state = "ST_DEVICE_TIME_SOURCE";

    if (await ReadStateLocal(state, ct) is { } value)
      return value.ToString()!;

    var error = string.Format(GetLocalizedString("Log_UnknownValueReceived"), "ST_DEVICE_TIME_SOURCE", state);
    _runtime.LogError(error);
    throw new UnsupportedDataException(error);
  }

  /// <summary>
  /// The read value is parsed as a ushort and treated as a flag set. Each enum member whose bits
  /// are all set in it adds a localized text, and the texts are joined by newlines. For example,
  /// status 5 over members valued 1 and 4 yields both texts. No matching flags yields an empty
  /// string.
  /// </summary>
  private async Task<string> ReadNetworkQualityStatus(string state, CancellationToken ct)
  {
    var value = await ReadStateDlms(state, ct);

    var error = string.Empty;

    if(value != null && ushort.TryParse(value.ToString(), out ushort status))
    {
      var result = new List<string>();

      switch (state)
      {
        case "ST_NETWORK_QUALITY_STATUS":

          var statusEnum = (NetworkQualityStatus)status;
          var statusEnumItems = Enum.GetValues<NetworkQualityStatus>();

          foreach (var item in statusEnumItems)
          {
            if (statusEnum.HasFlag(item))
            {
              result.Add(GetLocalizedString($"NetworkQualityStatus_{item}"));
            }
          }

          break;

        case "ST_NETWORK_QUALITY_STATUS_FOR_CURRENT_DAY":

          var statusEnumC = (NetworkQualityStatusForCurrentDay)status;
          var statusEnumItemsC = Enum.GetValues<NetworkQualityStatusForCurrentDay>();

          foreach (var item in statusEnumItemsC)
          {
            if (statusEnumC.HasFlag(item))
            {
              result.Add(GetLocalizedString($"NetworkQualityStatusForDay_{item}"));
            }
          }

          break;

        // Any other state name is unsupported, and its message is kept over the generic
        // unknown-value message below.
        default:

          error = string.Format(GetLocalizedString("Log_UnsupportedObject"), state, value);
          break;
      }

      if (string.IsNullOrEmpty(error))
        return string.Join('\n', result);
    }

    if (string.IsNullOrEmpty(error))
      error = string.Format(GetLocalizedString("Log_UnknownValueReceived"), state, value);

    _runtime.LogError(error);
    throw new UnsupportedDataException(error);
  }
}
