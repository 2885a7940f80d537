/*
 * Reads and writes the list of registers captured by the profile configuration object, and turns
 * indication setup captures into IndicationSetupSpodes names. Each read takes the state from
 * ReadStateDlms as a list of object/capture pairs and maps captured logical names back to symbolic
 * keys through version-filtered name maps or the capture map objects, giving a deduplicated string
 * array. The write takes a JSON array of names, checks count limits, keeps the device's current
 * non-register captures, appends a register for each known name and writes the whole list back.
 * Unusable input or state is logged and raised as UnsupportedDataException.
 */
using Oblatia.Cloud.Primitives;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Cloud.Primitives.Exchange.IndicationSetup;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Abstracts;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Classes;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsCommon;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.MapProcess;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.STO.ProfileConfig;
using Gurux.DLMS;
using Gurux.DLMS.Enums;
using Gurux.DLMS.Objects;
using System.Text.Json;
using static Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process.MapObject;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore;

public partial class DlmsDeviceComm : Device, IDlmsDevice
{
    #region Profile Configuration

    /// <summary>
    /// Picks the first map entry whose version dictionary passes CheckSupportObjectInCurrentVersion
    /// for the current Spodes, firmware and device type, then reverse-looks-up each captured
    /// register's logical name in it to get its symbolic key.
    /// </summary>
    private async Task<string[]> ReadProfileConfiguration(CancellationToken ct = default)
    {
        var states = await ReadStateDlms("ST_PROFILE_CONFIGURATION", ct);
        if (states != null)
        {
            // Both conditions must hold: the state must be a capture list and the symbol must
            // exist in the map; otherwise control reaches the error at the end.
            if (states is List<GXKeyValuePair<GXDLMSObject, GXDLMSCaptureObject>> captures && _mapPocess.GetDlmsBySymbolObject("ST_PROFILE_CONFIGURATION", out var mapObj))
            {
                var configs = mapObj.DlmsObjectInfo.AttributeAvailableValues as List<(Dictionary<DlmsVersion, string[]> DlmsVersions, Dictionary<string, string> ObjectMapValue)>;

                if (configs is not null)
                {
                    // A set, so two captured registers that resolve to the same key yield one
                    // name.
                    HashSet<string> result = [];
                    foreach (var capture in captures)
                    {
                        // Only registers are translated; other captured object types are skipped
                        // on read.
                        if (capture.Key.ObjectType == ObjectType.Register)
                        {
                            var config = configs
                                .Where(w => MapObjectCheck.CheckSupportObjectInCurrentVersion(w.DlmsVersions, _version.Spodes, _version.Firmware, _version.DeviceType) != null)
                                .Select(s => s.ObjectMapValue)
                                .FirstOrDefault();
                            if (config is not null)
                            {
                                // Lookup is by value; with several keys for one logical name the
                                // first found wins, and no match gives a default pair whose Key is
                                // null.
                                KeyValuePair<string, string> row = config.FirstOrDefault(w => w.Value == capture.Key.LogicalName);
                                if (row.Key != null)
                                    result.Add(row.Key);
                            }
                        }
                    }
                    return [.. result];
                }
            }
        }
        // Reached when the state is null, not a capture list, the symbol is unmapped, or the
        // available values are not of the expected tuple list type.
        var err = string.Format(GetLocalizedString("Log_UnknownValueReceived"), "ST_PROFILE_CONFIGURATION", states);
        _runtime.LogError(err);
        throw new UnsupportedDataException(err);
    }

    /// <summary>
    /// Expects value to be a JSON array of symbolic names, for example ["A","B"]; returns the
    /// result of the device write.
    /// </summary>
    private async Task<bool> WriteProfileConfiguration(DlmsObject dlmsObj, object value, CancellationToken ct = default)
    {
        var jsonStr = value?.ToString();
        string err;
        if (jsonStr is not null)
        {
            // A JSON literal null deserializes to null and leads to the error at the end;
            // malformed JSON throws from the deserializer instead.
            string[] values = System.Text.Json.JsonSerializer.Deserialize<string[]>(jsonStr);

            if (values is not null)
            {
                // Firmware whose V2 and V3 match any entry in LimitationsDeviceTypes is limited to
                // four names, so five names on such firmware throw here.
                var limitations = ProfileIntervalGeneral.LimitationsDeviceTypes.Any(a => a.V2 == _version.Firmware.V2 && a.V3 == _version.Firmware.V3);

                if (limitations && values.Length > 4)
                {
                    err = string.Format(GetLocalizedString("Log_ProfileConfigCountError"), _version.Firmware.V2 + "." + _version.Firmware.V3);
                    _runtime.LogError(err);
                    throw new UnsupportedDataException(err);
                }

                // The general limit of six applies to all firmware and is checked after the
                // firmware-specific limit.
                if (values.Length > 6)
                {
                    err = GetLocalizedString("Log_ProfileConfigCountLimit");
                    _runtime.LogError(err);
                    throw new UnsupportedDataException(err);
                }

                List<GXKeyValuePair<GXDLMSObject, GXDLMSCaptureObject>> captures = [];
                // The catch rethrows unchanged, so read failures propagate to the caller.
                try
                {
                    captures = await ReadProfileCaptures(ct);                
                }
                catch
                {
                    throw;
                }

                // Existing register captures are dropped so the requested names replace them,
                // while other captured objects keep their original order at the front of the list.
                var captureWithoutProfile = captures.Where(w => w.Key.ObjectType != ObjectType.Register).ToList();

                #region Add new values

                // Unlike the read path, the map entry is chosen by an exact DlmsVersion key built
                // from the Spodes version with an empty firmware part, plus membership of the
                // device type in that entry's list.
                var config = (dlmsObj.AttributeAvailableValues as List<(Dictionary<DlmsVersion, string[]> DlmsVersions, Dictionary<string, string> ObjectMapValue)>)?
                    .Where(w => w.DlmsVersions.ContainsKey(new DlmsVersion(_version.Spodes, "")) && w.DlmsVersions[new DlmsVersion(_version.Spodes, "")].Contains(_version.DeviceType))
                    .Select(s => s.ObjectMapValue)
                    .FirstOrDefault();

                if (config is not null)
                {
                    foreach (var val in values)
                    {
                        // Names missing from the map are skipped without an error.
                        if (config.ContainsKey(val))
                        {
                            // Each new register is captured by attribute 2 with data index 0.
                            captureWithoutProfile.Add(new GXKeyValuePair<GXDLMSObject, GXDLMSCaptureObject>(new GXDLMSRegister(config[val]), new GXDLMSCaptureObject(2, 0)));
                        }
                    }

                    // If nothing was kept and no name matched, nothing is written and the error
                    // below is raised.
                    if (captureWithoutProfile.Any())
                    {
                        return await _dlms.DlmsWrite(dlmsObj.LogicalName, dlmsObj.Index, dlmsObj.ObjectClass, captureWithoutProfile, dlmsObj.DataType, ct);
                    }
                }

                #endregion
            }
        }
        // Also reached when value is null or no map entry fits the current version.
        err = string.Format(GetLocalizedString("Log_WriteError"), "ST_PROFILE_CONFIGURATION", value);
        _runtime.LogError(err);
        throw new UnsupportedDataException(err);
    }

    /// <summary>
    /// Returns an empty list instead of throwing when the state is null or not a capture list.
    /// </summary>
    private async Task<List<GXKeyValuePair<GXDLMSObject, GXDLMSCaptureObject>>> ReadProfileCaptures(CancellationToken ct = default)
    {
        var states = await ReadStateDlms("ST_PROFILE_CONFIGURATION", ct);
        if (states != null)
        {
            if (states is List<GXKeyValuePair<GXDLMSObject, GXDLMSCaptureObject>> captures)
            {
                return captures;
            }
        }
        return [];
    }

    #endregion

    /// <summary>
    /// Translates each capture of the named state into an IndicationSetupSpodes name; captures that
    /// cannot be translated are logged and left out rather than failing the whole read.
    /// </summary>
    private async Task<string[]> ReadIndicationSetupSpodes(string stateName, CancellationToken ct = default)
    {
        var states = await ReadStateDlms(stateName, ct);
        _mapPocess.GetDlmsBySymbolObject(stateName, out var mapObj);

        // Here the version dictionary is keyed by the Spodes version string, not by DlmsVersion.
        var configs = mapObj.DlmsObjectInfo.AttributeAvailableValues as List<(Dictionary<string, string[]> DlmsVersions, Dictionary<string, string> ObjectMapValue)>;
        if (states != null)
        {
            if (states is List<GXKeyValuePair<GXDLMSObject, GXDLMSCaptureObject>> captures)
            {
                HashSet<string> result = [];
                foreach (var capture in captures)
                {
                    bool successfully = false;
                    switch (capture.Key.ObjectType)
                    {
                        case ObjectType.Register:
                            // Registers are resolved through the capture map objects by logical
                            // name.
                            var mapObject = _mapPocess.MapObjectsCaptures.FirstOrDefault(w => w.DlmsObjectInfo.LogicalName == capture.Key.LogicalName);
                            if (mapObject != null)
                            {
                                if (mapObject.SymbolObject is MeasTag tag)
                                {
                                    // For a tag with PhysType P and TagValue T the name is "P_T";
                                    // a blank TagValue gives just "P".
                                    var stateText = tag.PhysType + (string.IsNullOrWhiteSpace(tag.TagValue) ? "" : "_" + tag.TagValue);
                                    // IsDefined makes sure only a declared member name is accepted
                                    // before TryParse converts it.
                                    if (Enum.IsDefined(typeof(IndicationSetupSpodes), stateText) &&
                                        Enum.TryParse<IndicationSetupSpodes>(stateText, out var sS))
                                    {
                                        result.Add(sS.ToString());
                                        successfully = true;
                                    }
                                    // Leaves the switch once a MeasTag is found, even if parsing
                                    // failed, so the fallback below runs only when no map object
                                    // matched.
                                    break;
                                }
                            }
                            // Fallback applies only when the Spodes version equals "2.0", compared
                            // case-insensitively.
                            if (mapObject == null && string.Compare(_version.Spodes, "2.0", StringComparison.InvariantCultureIgnoreCase) == 0)
                            {
                                var tmp = configs?
                                .Where(w => w.DlmsVersions.ContainsKey(_version.Spodes) && w.DlmsVersions[_version.Spodes].Contains(_version.DeviceType))
                                .Select(s => s.ObjectMapValue)
                                .FirstOrDefault();
                                if (tmp != null)
                                {
                                    KeyValuePair<string, string> row = tmp.FirstOrDefault(w => w.Value == capture.Key.LogicalName);
                                    if (row.Key != null && Enum.TryParse<IndicationSetupSpodes>(row.Key, out var sS))
                                    {
                                        result.Add(sS.ToString());
                                        successfully = true;
                                    }
                                }
                            }
                            break;

                        case ObjectType.Data:
                        case ObjectType.Clock:
                        case ObjectType.ActionSchedule:
                        case ObjectType.IecHdlcSetup:
                        case ObjectType.DisconnectControl:
                            // Matches on both logical name and attribute index, since one object
                            // can map several attributes to different symbols.
                            var mapProfile = _mapPocess.MapObjects.FirstOrDefault(w => w.DlmsObjectInfo.LogicalName == capture.Key.LogicalName && w.DlmsObjectInfo.Index == capture.Value.AttributeIndex);
                            if (mapProfile != null)
                            {
                                if (mapProfile.SymbolObject is string symbol)
                                {
                                    // Strips the control state and control mode suffixes so both
                                    // disconnect control attributes reduce to their base symbol
                                    // before parsing.
                                    if (capture.Key.ObjectType == ObjectType.DisconnectControl)
                                        symbol = symbol.Replace("_CONTROLSTATE", "").Replace("_CONTROL_MODE", "");
                                    if (Enum.IsDefined(typeof(IndicationSetupSpodes), symbol) && Enum.TryParse<IndicationSetupSpodes>(symbol, out var sS))
                                    {
                                        result.Add(sS.ToString());
                                        successfully = true;
                                    }
                                }
                            }
                            break;
                    }
                    if (!successfully)
                    {
                        _runtime.LogError(string.Format(GetLocalizedString("Log_UnknownValueReceived"), stateName, $"{capture.Key} {capture.Key.ObjectType} {capture.Value.AttributeIndex}"));
                    }
                }
                return [.. result];
            }
        }
        // Reached only when the state is null or not a capture list.
        var err = string.Format(GetLocalizedString("Log_UnknownValueReceived"), stateName, states);
        _runtime.LogError(err);
        throw new UnsupportedDataException(err);
    }
}
