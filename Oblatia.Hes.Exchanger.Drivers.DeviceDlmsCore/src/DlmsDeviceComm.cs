/*
 * Runs one DLMS meter session from configuration to a ready association. Init builds the channel,
 * the protocol and the DlmsComm wrapper, and loads the protocol map. StartSession authenticates
 * and reads the SPODES version, firmware and device type into _version. It then selects the map
 * objects for that version, sends the association objects (or reads profile scalers), and
 * registers the capture logical names. When the authorization level is low or the firmware cannot
 * be read, a simple path uses the last map association instead. TryDetectMap reuses the same
 * authentication step and builds a map symbol from the detected version; _version, _simpleRead,
 * _dlms and _mapPocess are state shared by all of these steps.
 */
using System.Globalization;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Cloud.Primitives.Exchange.TariffSchedule;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Core.Model;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Abstracts;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Classes;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DeviceCommon;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsCommon;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.MapProcess;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process;
using Gurux.DLMS.Enums;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore;

public partial class DlmsDeviceComm : Core.Abstractions.Device, IDlmsDevice
{
    /// <summary>
    /// Culture used for resource lookups and handed to DlmsComm so its messages use the same
    /// language.
    /// </summary>
    internal readonly CultureInfo _cultureInfo;
    private DlmsComm _dlms;
    /// <summary>
    /// Created in the constructor but only usable after Init calls LoadXml. Holds the map objects,
    /// paths, ProtoDeviceType and MinSupportedVersion that every session step reads.
    /// </summary>
    internal MapProcess _mapPocess;
    private DeviceModel _deviceModel;
    private string _deviceFirmware;
    /// <summary>
    /// Filled by AuthenticationAndReadInfo or CheckAuthLevel. StartSession, StartSessionSimple and
    /// NotCheckModel dereference it, so they need one of those to have run first.
    /// </summary>
    internal DeviceEmbeddedSoftwareVersion _version;
    private DeviceConfiguration _deviceConfig;
    private Protocol _protocolLib;
    private Channel _channel;
    /// <summary>
    /// Set when the firmware string is empty or unreadable; it switches StartSession to the simple
    /// association path.
    /// </summary>
    private bool _simpleRead;

    private const long TimeOffsetMinuteLimite = 840L;
    private const short MaxTimeShift = 900;

    /// <summary>
    /// Falls back to the key itself when the resource has no entry for this culture, so format
    /// strings and log text are never null.
    /// </summary>
    internal string GetLocalizedString(string stringName) =>
        Drivers.DeviceDlmsCore.Properties.Resources.ResourceManager.GetString(stringName, _cultureInfo) ??
        stringName;

    public DlmsDeviceComm(Runtime runtime, CultureInfo cultureInfo) : base(runtime)
    {
        _mapPocess = new MapProcess(_runtime);
        _cultureInfo = cultureInfo;
    }

    /// <summary>
    /// Инициализация нового соединения прибора (необходимо перед StartSession/StartSessionBasic/TryDetectMap)
    /// </summary>
    /// <param name="deviceConfiguration"></param>
    /// <param name="protocols"></param>
    /// <param name="channels"></param>
    public override async Task Init(DeviceConfiguration deviceConfiguration,
        LibraryStoreBase<IProtocolLibrary> protocols, LibraryStoreBase<IChannelLibrary> channels)
    {
        // DlmsComm needs both the channel and the protocol, so both are created before it is
        // constructed.
        var channelLibrary = channels[deviceConfiguration.ChannelSymbol];
        _channel = channelLibrary.GetChannelFactory().CreateChannel(deviceConfiguration.ChannelConfig);
        var protocolLibrary = protocols[deviceConfiguration.ProtocolSymbol];
        _protocolLib = protocolLibrary.GetProtocolFactory().CreateProtocol(deviceConfiguration.ProtocolConfig);
        var protocolMapSymbol = deviceConfiguration.ProtocolMapSymbol;
        _deviceConfig = deviceConfiguration;
        _dlms = new DlmsComm(_protocolLib, _channel, _deviceConfig.ProtocolConfig, _runtime, _cultureInfo);
        // Reset on every Init so a simple-read decision from an earlier device does not carry
        // over.
        _simpleRead = false;
        _mapPocess.LoadXml(protocolMapSymbol);
    }

    public override async Task<bool> StartSession(CancellationToken cancellationToken)
    {
        // A false result here also covers a failed low-level session start; unsupported devices
        // surface as UnsupportedDeviceException instead.
        if (!await AuthenticationAndReadInfo(cancellationToken))
            return false;
        // With a low authorization level, AuthenticationAndReadInfo only opened the session and
        // returned, so no firmware-based map can be chosen.
        if (_dlms.AuthLevel < DlmsComm.AuthLevelSimpleRead)
            return await StartSessionSimple(cancellationToken);
        _mapPocess.GetMapObjectsByDeviceVersion(_version);
        if (_simpleRead)
        {
            // Keeps the version built from SPODES when there is one; otherwise it uses a default
            // built from the map's device type.
            _version = _version ?? new DeviceEmbeddedSoftwareVersion(_mapPocess.ProtoDeviceType);
            return await StartSessionSimple(cancellationToken);
        }
        // Without map paths there is no association file to send, so the session is refused.
        if (_mapPocess.Pathes == null)
        {
            _runtime.LogError(GetLocalizedString("Log_LibMapError"));
            return false;
        }
        // A false result leads into reading the association. The log name is built as device type
        // plus "_V" plus firmware shortcut; for example, "X" with shortcut "1.2" gives "X_V1.2".
        // Scalers are then read for map objects whose attribute index is 3.
        if (!_dlms.SendDlmsObjects(
                _mapPocess.Pathes.LibDevicePath,
                _mapPocess.Pathes.GetXmlMapAssociation(_version.Firmware.FirwareShortcut),
                _mapPocess.Pathes.GetRuntimeFullFolder(_runtime.LibFilesDir),
                _mapPocess.Pathes.GetRuntimeAssociationFullPath(_runtime.LibFilesDir, _version.Firmware.FirwareShortcut),
                _version))
        {
            _runtime.LogInfo(string.Format(GetLocalizedString("Log_AssosiationStartReading"),
                _mapPocess.ProtoDeviceType + "_V" + _version.Firmware.FirwareShortcut));
            if (!await _dlms.ReadProfileScalers(
                    _mapPocess.MapObjects.Where(w => w.DlmsObjectInfo.Index == 3).ToList(),
                    _mapPocess.Pathes.GetRuntimeFullFolder(_runtime.LibFilesDir),
                    _mapPocess.Pathes.GetRuntimeAssociationFullPath(_runtime.LibFilesDir,
                        _version.Firmware.FirwareShortcut), cancellationToken))
                return false;
        }

        // Reached either when the objects were sent or when the scalers were read successfully.
        SetCaptures();
        return true;
    }

    private async Task<bool> StartSessionSimple(CancellationToken cancellationToken = default)
    {
        // Uses the last association in the map regardless of firmware, bounded by the V0 range of
        // the version and the "_OBJECTS.xml" suffix.
        var xmlMapAss = _mapPocess.Pathes.GetLastXmlMapAssociation();
        if (!_dlms.SendDlmsObjectsLast(
                _mapPocess.Pathes.LibDevicePath,
                xmlMapAss,
                _version.Firmware.V0,
                _version.Firmware.V0End,
                "_OBJECTS.xml", 
                _version))
            return false;
        // Map objects are reselected after the association is sent, and before capture
        // registration uses them.
        _mapPocess.GetMapObjectsByDeviceVersion(_version);
        SetCaptures();
        return true;
    }

    public override async Task<bool> RestartSession(CancellationToken cancellationToken = default)
    {
        return await _dlms.StartSession(GetInvocationCounterObject(), cancellationToken, true);
    }

    public override async Task<bool> StartSessionBasic(CancellationToken cancellationToken = default)
    {
        // Guards against a call made before Init has created the DLMS wrapper.
        if (_dlms == null)
        {
            _runtime.LogError("Библиотека не инициализирована");
            return false;
        }

        return await _dlms.StartSessionBasic(GetInvocationCounterObject(), cancellationToken);
    }

    private string GetDeviceMinSpodesVersionSupported(string lib, string xmlNameFirst, string xmlNameLast)
    {
        try
        {
            // Loads the library, keeps manifest resources with the given prefix and suffix, sorts
            // them by name, and takes the first one. Stripping the prefix and ".xml" leaves the
            // version; for example, prefix "M_S.", suffix ".xml" and resources "M_S.2.1.xml" and
            // "M_S.1.5.xml" give "1.5".
            var r = Assembly.LoadFrom(lib).GetManifestResourceNames().Where(
                w => w.StartsWith(xmlNameFirst) && w.EndsWith(xmlNameLast)).OrderBy(w => w).FirstOrDefault();
            if (r != null)
                return r.Replace(xmlNameFirst, "").Replace(".xml", "");
        }
        catch (Exception ex)
        {
            _runtime.LogError($"При попытке определить минимальную поддерживаемую версию для {lib} " +
                              $"возникла ошибка {ex}");
        }

        // Also the result when no resource matches or loading fails; the failure is only logged.
        return string.Empty;
    }

    private async Task<bool> AuthenticationAndReadInfo(CancellationToken cancellationToken = default,
        bool netClose = true, bool tryDetect = false)
    {
        // When the level is low, the second value carries the session start result, and that is
        // returned without reading any version data.
        var (auth, needBreack) = await CheckAuthLevel(cancellationToken, netClose);
        if (!auth)
            return needBreack;

        if (!await _dlms.StartSession(GetInvocationCounterObject(), cancellationToken, netClose))
            return false;

        // A null SPODES string aborts the authentication.
        string spodes = await ReadSpodesVersion(cancellationToken, true);
        if (spodes == null) return false;
        _simpleRead = false;
        string deviceFirmware = null;
        try
        {
            deviceFirmware = await GetFirmwareVersion(cancellationToken);
            if (string.IsNullOrWhiteSpace(deviceFirmware))
                _simpleRead = true;
        }
        catch (Exception e)
        {
            // A firmware read failure is tolerated only when SPODES has the short form of one or
            // two digits, a separator, then one or two digits, such as "3.2". Anything else stops
            // the poll with UnsupportedDeviceException.
            if (!Regex.Match(spodes, "^([0-9]{1,2}).([0-9]{1,2})$").Success)
            {
                //измененя прибора не поддерживается, опрос прерывается
                var errorMsg = string.Format(GetLocalizedString("Log_SpodesVersionNotSupport"), spodes); 
                _runtime.LogError(errorMsg);
                throw new UnsupportedDeviceException(errorMsg);
            }
            _simpleRead = true;
            _runtime.HandleException(e);
            var firmwareReadError = GetLocalizedString("Log_FirmwareReadError");
            _runtime.LogError(firmwareReadError);
        }

        if (_simpleRead)
        {
            // In simple mode the version is built from SPODES and the map device type only.
            _version = new DeviceEmbeddedSoftwareVersion(spodes, _mapPocess.ProtoDeviceType);
            CheckSpodes();
            return true;
        }

        // May be null, because GetDeviceType logs its failure and returns null.
        var deviceType = await GetDeviceType(cancellationToken);
        var firmv = new FirmwareVersion(spodes, deviceFirmware);
        // For a V0 above the limit, the map device type plus "." is used as the type. A mismatch
        // only logs a warning. Otherwise the read device type is used, and a mismatch throws.
        if (V0MoreUnbV0Limit(firmv.V0))
        {
            _version = new DeviceEmbeddedSoftwareVersion(spodes, _mapPocess.ProtoDeviceType, deviceFirmware, 
                _mapPocess.ProtoDeviceType + ".");
            if (!_version.CheckDevice(_mapPocess.ProtoDeviceType, deviceType))
            {
                var warningMsg = string.Format(GetLocalizedString("Log_DeviceTypeDifferent"), 
                    deviceType, _mapPocess.ProtoDeviceType);
                _runtime.LogWarning(warningMsg); //DEVICE_TYPE прибора не соответствует заявленному
            }
        }
        else
        {
            _version = new DeviceEmbeddedSoftwareVersion(spodes, _mapPocess.ProtoDeviceType,
                deviceFirmware, deviceType);
            if (!_version.CheckDevice(_mapPocess.ProtoDeviceType))
            {
                var errorMsg = string.Format(GetLocalizedString("Log_DeviceTypeDifferent"),
                    deviceType, _mapPocess.ProtoDeviceType);
                _runtime.LogError(errorMsg); //DEVICE_TYPE прибора не соответствует заявленному
                throw new UnsupportedDeviceException(errorMsg);
            }
        }

        // Runs for both firmware-based branches, so an unsupported SPODES still stops the session
        // after the device check.
        CheckSpodes();
        return true;
    }

    /// <summary>
    ///  Первичная проверка уровня авторизации, точная проверка сподес выполняется позже
    /// </summary>
    /// <param name="cancellationToken"></param>
    /// <param name="netClose"></param>
    /// <returns></returns>
    private async Task<(bool needContinue, bool needBreak)> CheckAuthLevel(CancellationToken cancellationToken = default, bool netClose = true)
    {
        // The version comes from MinSupportedVersion when the map defines one, and otherwise from
        // the device type alone. The returned tuple (false, resStart) makes the caller stop and
        // return the session result.
        if (_dlms.AuthLevel < DlmsComm.AuthLevelSimpleRead)
        {
            if (string.IsNullOrWhiteSpace(_mapPocess.MinSupportedVersion))
                _version = new DeviceEmbeddedSoftwareVersion(_mapPocess.ProtoDeviceType);
            else
                _version = new DeviceEmbeddedSoftwareVersion(_mapPocess.MinSupportedVersion, _mapPocess.ProtoDeviceType);
            var resStart = await _dlms.StartSession(GetInvocationCounterObject(), cancellationToken, netClose);
            return (false, resStart);
        }

        return (true, false);
    }

    private void CheckSpodes()
    {
        // Rejects the session when the version reports its SPODES as unsupported; both
        // authentication paths call this.
        if (!_version.CheckSpodes())
        {
            var errorMsg = string.Format(GetLocalizedString("Log_SpodesVersionNotSupport"), _version.Spodes);
            _runtime.LogError(errorMsg);
            throw new UnsupportedDeviceException(errorMsg);
        }
    }

    private MapObject GetInvocationCounterObject()
    {
        // An empty frame counter name falls back to the "ST_INVOCATION_COUNTER" symbol. Otherwise
        // the map object whose symbol text equals that name is used, and null is passed on if none
        // matches.
        var invocationCounterLn = _dlms.GetFrameCounterLn();
        if (string.IsNullOrEmpty(invocationCounterLn))
            return _mapPocess.MapObjects.FirstOrDefault(w => w.SymbolObject.ToString() == "ST_INVOCATION_COUNTER");
        return _mapPocess.MapObjects.FirstOrDefault(w => w.SymbolObject.ToString() == invocationCounterLn);
    }

    public override async Task CompleteSession()
    {
        // The full completion passes true; CompleteSessionBasic passes false and reports the
        // result.
        if (_dlms != null)
            await _dlms.CompleteSession(true);
        else _runtime.LogError("Библиотека не инициализирована");
    }

    public override async Task<bool> CompleteSessionBasic(CancellationToken cancellationToken)
    {
        if (_dlms != null)
            return await _dlms.CompleteSession(false);
        _runtime.LogError("Библиотека не инициализирована");
        return false;
    }

    public override async Task<string> TryDetectMap(DeviceConfiguration deviceConfiguration,
        LibraryStoreBase<IProtocolLibrary> protocols, LibraryStoreBase<IChannelLibrary> channels,
        CancellationToken cancellationToken = default)
    {
        // Init runs only when something is missing, so an existing setup is reused and the new
        // configuration is then ignored.
        if (_channel == null || _protocolLib == null || _deviceConfig == null)
            await Init(deviceConfiguration, protocols, channels);
        var bres = await AuthenticationAndReadInfo(cancellationToken, false, true);
        // For example, device type "X" and SPODES "3.2" give "PROTO_MAP_SPODES_X_S.3.2".
        return bres ? "PROTO_MAP_SPODES_" + _version.DeviceType + "_S." + _version.Spodes : null;
    }

    private void SetCaptures()
    {
        // Registers each capture object's logical name once, as a set.
        _dlms.SetCaptureRegister(_mapPocess.MapObjectsCaptures.Select(s => s.DlmsObjectInfo.LogicalName).Distinct().ToHashSet());
    }

    private async Task<string> GetDeviceType(CancellationToken ct = default)
    {
        string errorMsg;
        try
        {
            // Returns the read value, or logs and returns null when the map lacks "ST_DEVICE_TYPE"
            // or the read throws.
            var o = _mapPocess.MapObjects.FirstOrDefault(w => w.SymbolObject.ToString() == "ST_DEVICE_TYPE");

            if (o?.DlmsObjectInfo != null)
                return await _dlms.ReadState(o.DlmsObjectInfo.LogicalName, o.DlmsObjectInfo.Index,
                    o.DlmsObjectInfo.ObjectClass, o.DlmsObjectInfo.DataType, ct);
            errorMsg = string.Format(GetLocalizedString("Log_UnsupportedObject"),
                GetLocalizedString(CommonUtils.GetObjectNameLocalization("ST_DEVICE_TYPE")));
        }
        catch (Exception e)
        {
            _runtime.HandleException(e);
            errorMsg = string.Format(GetLocalizedString("Log_DeviceTypeReadErrorButCorrect"), 
                _mapPocess.ProtoDeviceType);
        }

        _runtime.LogError(errorMsg);
        return null;
    }

    private async Task<string> GetFirmwareVersion(CancellationToken ct = default)
    {
        var firmwareObject =
            _mapPocess.MapObjects.FirstOrDefault(w => w.SymbolObject.ToString() == "ST_FIRMWARE");
        // A missing object, an empty value, or a value with fewer than five dots all end at the
        // final throw below.
        if (firmwareObject != null)
            try
            {
                var firmware = await _dlms.ReadState(firmwareObject.DlmsObjectInfo.LogicalName,
                    firmwareObject.DlmsObjectInfo.Index, firmwareObject.DlmsObjectInfo.ObjectClass,
                    firmwareObject.DlmsObjectInfo.DataType, ct);
                if (!string.IsNullOrEmpty(firmware))
                {
                    var spodesVersion = GetUsingFirmware(firmware);
                    if (!string.IsNullOrEmpty(spodesVersion))
                    {
                        return spodesVersion;
                    }
                }
            }
            catch (UnsupportedDataException e)
            {
                throw new UnsupportedDataException("Возникла ошибка при чтении ВПО: " + e.Message);
            }
            catch (OperationCanceledException)
            {
                // Cancellation passes through unchanged, while other read errors are rewrapped as
                // UnsupportedDataException.
                throw;
            }
            catch (Exception e)
            {
                throw new UnsupportedDataException("Чтение объекта ВПО " +
                                                   firmwareObject.DlmsObjectInfo.LogicalName + " - ошибка " +
                                                   e.Message);
            }

        throw new UnsupportedDataException("Чтение объекта ВПО - не найден объект dlms");
    }

    private string GetUsingFirmware(string firmwareFull)
    {
        // Accepts values with at least five dots and returns them rejoined by "."; for example,
        // "1.2.3.4.5.6" is returned as is, and "1.2.3" gives an empty string.
        if (firmwareFull.Count(s => s == '.') >= 5)
            return string.Join(".", firmwareFull.Split('.',StringSplitOptions.None));

        return String.Empty;
    }

    private bool NotCheckModel()
    {
        // For a V0 above the limit, it logs that the model is not supported and reports true.
        if (V0MoreUnbV0Limit(_version.Firmware.V0))
        {
            _runtime.LogWarning(string.Format(GetLocalizedString("Log_DeviceModelNotSupported"),
                _version.Firmware.FirwareShortcut)); //Модель прибора не поддерживается
            return true;
        }

        return false;
    }

    private const string UnbV0Limit = "128";

    /// <summary>
    /// Pads to three characters with zeros and compares as text; for example, "5" becomes "005",
    /// which is not above "128", while "200" is.
    /// </summary>
    private bool V0MoreUnbV0Limit(string v0) =>
        string.Compare(v0.PadLeft(UnbV0Limit.Length, '0'), UnbV0Limit) > 0;

    [Obsolete]
    private bool GetDlmsObjectsByHesObject(MeasurementDescriptor SymbolObject, out List<MapObject> dlmsObjects)
    {
        // Matches map objects by data type for MeasType symbols, or by physical type for MeasTag
        // symbols.
        dlmsObjects = _mapPocess.MapObjects
            .Where(s => s.SymbolObject is MapObject.MeasType a && a.DataType == SymbolObject.DataType ||
                        s.SymbolObject is MapObject.MeasTag b && b.PhysType == SymbolObject.PhysType)
            .ToList();
        return dlmsObjects.Any();
    }

    /// <summary>
    /// The group number sits in the low four bits starting at bit 0, so it can be at most 15.
    /// </summary>
    private const byte bitGroupNumber_StartBit = 0;
    private const byte bitGroupNumber_BitCount = 4;
    private const byte bitGroupNumber_MaxAvailableValue = 0b1111;
    private const byte bitGroupN = 4;
    private const byte bitGroup1 = 5;

    /// <summary>Чтение календаря активного/пассивного</summary>
    /// <returns></returns>
    [Obsolete]
    private async Task<TariffScheduleFullDTO> ReadFullActivityCalendar(CancellationToken cancellationToken = default)
    {
        // Reads the active calendar first, then the passive one, and pairs them in that order.
        var active = await ReadActivityCalendar(true, cancellationToken);
        var passive = await ReadActivityCalendar(false, cancellationToken);
        return new TariffScheduleFullDTO(active, passive);
    }

    /// <summary>
    /// Сброс регистра аварий
    /// </summary>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Obsolete("Не используется после чтения сброс регистров, сброс выполняется отдельной командой")]    
    private async Task<AlarmRegister> ReadAndResetAlarmRegister(CancellationToken cancellationToken = default)
    {
        // The same flags that were read are written back to reset them, so the reset depends on
        // the read succeeding.
        var alarms = await ReadAlarmRegister(cancellationToken);
        await ResetAlarmRegister(alarms, cancellationToken);
        return alarms;
    }

    /// <summary>
    /// Сброс регистра аварий
    /// </summary>
    /// <param name="alarmRegister"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Obsolete("Не используется")]    
    private async Task<bool> ResetAlarmRegister(AlarmRegister alarmRegister,
        CancellationToken cancellationToken = default)
    {
        // The alarm flags are passed unchanged as the argument of the reset method.
        uint value = alarmRegister.Flags;
        return await WriteState("METHOD_RESET_INITIATIVE_OTPUT_MESSAGES", value, cancellationToken);
    }
}
