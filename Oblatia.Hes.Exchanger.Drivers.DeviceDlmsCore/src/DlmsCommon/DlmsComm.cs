/*
 * Runs DLMS exchanges with a meter over one channel by building every request and parsing every
 * reply through members of a protocol object, which are called by name through ExportUtils.Call.
 * The constructor initialises that protocol and fixes the authentication level and interface type.
 * StartSession opens the channel and associates, optionally first reading the frame counter in a
 * preliminary session. Reads, writes, method calls, profile buffer reads and scaler loading then
 * run over the open association, and CompleteSession releases it. Every exchange ends in
 * ReadDataBlock and ReadDLMSPacket, which send, receive with a resend budget and feed received
 * bytes to the protocol until a reply is complete. State shared between calls is the media
 * wrapper, the protocol's own client state, the per-type converter tables and a static culture
 * used for localized log text.
 */
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Classes;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Constants;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsConverters;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsConverters.ActivityCalendar;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Exceptions;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Map.Process;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Media;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Properties;
using Gurux.Common;
using Gurux.DLMS;
using Gurux.DLMS.Enums;
using Gurux.DLMS.ManufacturerSettings;
using Gurux.DLMS.Objects;
using Gurux.DLMS.Security;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.DlmsCommon;

/// <summary>
/// Обертка-сервис для работы с протоколом dlms. 
/// </summary>
internal class DlmsComm
{
    /// <summary>
    /// Target of every ExportUtils.Call in this class: packets such as "Read", "Write",
    /// "AARQRequest" come from it, and replies go back to it through "GetData" and
    /// "ParseReadResult".
    /// </summary>
    private Protocol _protocol;
    /// <summary>
    /// Media wrapper created in the constructor but not opened there; StartSession opens it and
    /// CompleteSession or the failure paths of StartSession close it.
    /// </summary>
    private GuruxMediaWrapper _net;
    /// <summary>
    /// Number of failed receives ReadDLMSPacket tolerates per phase, taken from DLMS_RESEND_COUNT.
    /// With 3, the first and second failures log a resend and the third throws; with 0 or 1 the
    /// first failed receive already throws.
    /// </summary>
    private int _dlmsResentCount;
    /// <summary>
    /// Parsed with TimeSpan.Parse from DLMS_WAIT_TIME (for example "00:00:05"); it is given to the
    /// media wrapper and, in milliseconds, as the wait time of every receive in ReadDLMSPacket.
    /// </summary>
    private TimeSpan _dlmsWaitTime;
    private Runtime _runtime;
    /// <summary>
    /// Set only by SendDlmsObjects and SendDlmsObjectsLast; DlmsMethod reads its Spodes value, so
    /// one of those loaders must have run before any method call.
    /// </summary>
    private DeviceEmbeddedSoftwareVersion _version;
    /// <summary>
    /// Attribute 3 of a Register carries its scaler and unit; the scaler reads further down pass
    /// the literal 3 for the same attribute.
    /// </summary>
    private const int RegisterAttributeScaleIndex = 3;
    /// <summary>
    /// Method 2 of a profile generic is capture; DlmsMethodProfileGenericCapture passes the literal
    /// 2 for it.
    /// </summary>
    private const int ProfileGenericMethodCapture = 2;
    private const int ProfileGenericMethodReset = 1;

    /// <summary>
    /// Static, so it is shared by every instance and replaced by each constructor call. The
    /// converter dictionaries below are field initializers, which run before the constructor body,
    /// so the converters built there receive the value this field had before the new culture was
    /// assigned.
    /// </summary>
    internal static CultureInfo _cultureInfo = CultureInfo.InvariantCulture;

    /// <summary>
    /// Falls back to the key itself when the resource is missing, so a key built at run time such
    /// as "Log_ErrorCodeUnmatchedType" still yields readable text when no translation exists.
    /// </summary>
    internal string GetLocalizedString(string stringName) => Resources.ResourceManager.GetString(stringName, _cultureInfo) ?? stringName;

    /// <summary>
    /// Logical name to scaler map exposed through CaptureRegisterScalers; SetCaptureRegister fills
    /// it with NaN for every given name.
    /// </summary>
    private Dictionary<string, double> _captureRegisterScalers;

    /// <summary>
    /// Lowest association level that may read the device information (SPODES version, firmware, type).
    /// </summary>
    public const Authentication AuthLevelSimpleRead = Authentication.Low;

    /// <summary>
    /// Fixed at construction from the protocol's "AuthLevel" answer; StartSession compares it with
    /// Authentication.High to decide whether the application association step is needed.
    /// </summary>
    public Authentication AuthLevel { get; }
    /// <summary>
    /// Fixed at construction; Auth sends an SNRM request first only when this is HDLC.
    /// </summary>
    public InterfaceType InterfaceType { get; }
    /// <summary>
    /// Returns the live dictionary, not a copy, so callers see and may change the same instance
    /// SetCaptureRegister replaces.
    /// </summary>
    public Dictionary<string, double> CaptureRegisterScalers { get => _captureRegisterScalers; }

    /// <summary>
    /// Replaces the whole map; each logical name starts at NaN, which marks a scaler not read yet.
    /// The input is a HashSet, so ToDictionary cannot meet a duplicate key.
    /// </summary>
    public void SetCaptureRegister(HashSet<string> registerLogicalName)
    {
        
        _captureRegisterScalers = registerLogicalName
            .ToDictionary(d => d, v => double.NaN);
    }

    /// <summary>
    /// Remembers the firmware version for later method calls, then asks the protocol to load the
    /// object model from the XML description and the runtime paths. The protocol's answer is
    /// unboxed to bool, so a null answer raises an exception instead of returning false.
    /// </summary>
    public bool SendDlmsObjects(string Lib, string XmlPath, string runtimeFolder, string runtimeFullPathXml, DeviceEmbeddedSoftwareVersion version)
    {
        _version = version;

        return (bool)ExportUtils.Call(_protocol, "LoadDlmsObjectsFromXml", new object[] { Lib, XmlPath, runtimeFolder, runtimeFullPathXml })!;
    }

    /// <summary>
    /// Same as SendDlmsObjects, but the protocol is given a first file, two version bounds and a
    /// last file to load from.
    /// </summary>
    public bool SendDlmsObjectsLast(string Lib, string XmlNameFirst, string v0, string v0End, string XmlNameLast, DeviceEmbeddedSoftwareVersion version)
    {
        _version = version;
        return (bool)ExportUtils.Call(_protocol, "LoadDlmsObjectsFromLastXml", new object[] { Lib, XmlNameFirst, v0, v0End, XmlNameLast })!;
    }

    /// <summary>
    /// Builds scaler and unit information for registers from the meter itself. It reads the
    /// association object list, splits profile generics into scaler profiles (map objects whose
    /// View extension is ProfileScaler) and all others, reads capture objects of the others, reads
    /// the buffers of the scaler profiles and turns each buffer cell into a register with Scaler
    /// and Unit. The collected profiles and registers go to the protocol's "SendDlmsObjects". It
    /// returns true whenever it finishes; failures surface as exceptions.
    /// </summary>
    public async Task<bool> ReadProfileScalers(List<MapObject> profileGenerics, string runtimeFolder, string runtimeFullPathXml, CancellationToken ct)
    {
        GXReplyData reply = new GXReplyData();
        // Reads the object list of the current association, so a session must already be open; the
        // parsed collection is the source of every profile generic considered below.
        await ReadDataBlock((byte[][])ExportUtils.Call(_protocol, "GetObjectsRequest")!, reply, ct);
        GXDLMSObjectCollection objects = (GXDLMSObjectCollection)ExportUtils.Call(_protocol, "ParseObjects", new object[] { reply.Data, true })!;

        // Все объекты масштаба мощностей
        var profileScalers = profileGenerics
            .Where(w => w.Extended.ContainsKey(MapObject.ExtendedType.View.ToString())
            && w.Extended[MapObject.ExtendedType.View.ToString()] == MapObject.View.ProfileScaler.ToString());

        // Every profile generic the meter lists whose logical name is not one of the scaler
        // profiles in the map.
        var otherProfiles = objects.GetObjects(ObjectType.ProfileGeneric)
            .Where(w => !profileScalers.Select(s => s.DlmsObjectInfo.LogicalName).Contains(w.LogicalName)).ToList();

        // журналы событий с объектами профиля загрузки в модели (без журналов масштаба мощности)
        HashSet<GXDLMSObject?> gxObjects = new();

        List<string> registersNeedReadManualy = new();
        foreach (GXDLMSObject profile in otherProfiles)
        {
            // A fresh profile object carrying only the logical name and, if read, the capture
            // list; it is what gets sent to the protocol, not the object parsed from the meter.
            GXDLMSProfileGeneric pg = new GXDLMSProfileGeneric(profile.LogicalName);
            object? captureObject = null;

            try
            {
                // Reads attribute 3 (capture objects) of this profile straight from the meter.
                captureObject = await ReadProfileGenericCaptureObjects(profile.LogicalName, ct);
            }
            catch (GXDLMSException ex)
            {
                // An undefined object only skips this profile with a warning; any other DLMS error
                // code aborts the whole method.
                if (ex.ErrorCode == (int)ErrorCode.UndefinedObject)
                {
                    _runtime.LogWarning($"Для объекта {profile.LogicalName} не удалось считать объекты захвата {ex.Message}");
                    continue;
                }
                else
                {
                    throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_CapturesReadError"), ex.Message));
                }
            }
            catch { throw; }

            // Anything other than a capture list, including null, leaves the profile without
            // captures but it is still added below.
            if (captureObject != null && captureObject is List<GXKeyValuePair<GXDLMSObject, GXDLMSCaptureObject>> captures)
            {
                List<GXKeyValuePair<GXDLMSObject, GXDLMSCaptureObject>>? gXDLMSObjectsCaptures
                    = captureObject as List<GXKeyValuePair<GXDLMSObject, GXDLMSCaptureObject>>;
                // An empty capture list is logged at debug level and the profile is still sent
                // without captures.
                if(gXDLMSObjectsCaptures != null && gXDLMSObjectsCaptures.Any())
                {
                    pg.CaptureObjects = gXDLMSObjectsCaptures;
                    // Register captures are remembered by name so that names covered by a scaler
                    // profile can be struck off later.
                    registersNeedReadManualy.AddRange(gXDLMSObjectsCaptures
                        .Where(s => s.Key.ObjectType == ObjectType.Register)
                        .Select(s => s.Key.LogicalName));
				}
                else
                {
					_runtime.LogDebug($"Отсутствуют объекты захвата {profile.LogicalName}");
				}
			}

            // отдаем в карту профиль с объектами захвата, для захвата профилей значений
            gxObjects.Add(pg);
            ct.ThrowIfCancellationRequested();
        }

        // Removes duplicate names collected from several profiles before the scaler loop strikes
        // names off.
        HashSet<string> registersNeedReadManualyHashSet = registersNeedReadManualy.ToHashSet();

        //чтение профилей масштаба, далее попытка получить объекты захвата
        foreach (MapObject profileScaler in profileScalers)
        {
            object? captures;
            try
            {
                 // Capture list of the scaler profile; its order defines which register each
                 // buffer column belongs to.
                 captures = await ReadProfileGenericCaptureObjects(profileScaler.DlmsObjectInfo.LogicalName, ct);
            }
            catch (GXDLMSException ex)
            {
                // Same split as above: undefined object skips, any other DLMS error aborts.
                if (ex.ErrorCode == (int)ErrorCode.UndefinedObject)
                {
					_runtime.LogWarning($"Для объекта {profileScaler.DlmsObjectInfo.LogicalName} не удалось считать объекты захвата {ex.Message}");
					continue;
                }
                else
                {
                    throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_CapturesReadError"), ex.Message));
                }
            }
            catch { throw; }

            List<GXKeyValuePair<GXDLMSObject, GXDLMSCaptureObject>>? gXDLMSObjectsCaptures = captures 
                as List<GXKeyValuePair<GXDLMSObject, GXDLMSCaptureObject>>;
            // A non-list answer skips the profile without reading its buffer.
            if (gXDLMSObjectsCaptures != null)
            {
                object[][]? readResult;
                // Reads attribute 2 (the whole buffer). Cancellation passes through; any other
                // failure is logged and only this profile is skipped.
                try { readResult = await ReadProfileGenericRecord(profileScaler.DlmsObjectInfo.LogicalName, ct); }
                catch (OperationCanceledException) { throw; }
                catch (Exception e)
                {
                    _runtime.HandleException(e);
					_runtime.LogError($"При чтении профиля масштаба {profileScaler.DlmsObjectInfo.LogicalName} возникла ошибка {e.Message}");
                    continue;
                }

                if (readResult != null)
                {
                    bool hasError = false;
                    // Each record is one buffer row; once a malformed cell is seen, the remaining
                    // rows of this profile are not processed.
                    foreach (object[] record in readResult)
                    {
                        if (hasError)
                            break;

                        for (int i = 0; i < record.Length; i++)
                        {
                            // Cell i must itself be an array of scaler and unit, paired with
                            // capture i. For captures [A, B] and a row [[-1, u1], [2, u2]],
                            // register A gets Scaler from -1 and Unit from u1, B from 2 and u2. A
                            // row longer than the capture list makes the index below fail with an
                            // exception.
                            if (record[i] is not object[] item)
                            {
                                hasError = true;
                                _runtime.LogWarning($"Для объекта {profileScaler.DlmsObjectInfo.LogicalName} возникла ошибка при обработке значения объекта захвата с индексом {i}");
                                break;
                            }
                            else
                            {
								// определение объекта захвата и запись в соответствующий объект чтения в карту
                                // получение объекта захвата регистра 3 или регистра с единицей измерения
                                GXKeyValuePair<GXDLMSObject, GXDLMSCaptureObject> gXDLMSObjectCapturePair = gXDLMSObjectsCaptures[i];
                                _ = Convert.ToDouble(item[0]);
                                // Parses the unit from its text; a numeric string parses to the
                                // Unit with that number, and a failed parse leaves unit at
                                // default(Unit).
                                _ = Enum.TryParse(item[1].ToString(), out Unit unit);
                                GXDLMSRegister register = new(gXDLMSObjectCapturePair.Key.LogicalName)
                                {
                                    Scaler = Convert.ToDouble(item[0]), Unit = unit
                                };

                                // The first register seen for a logical name wins; later rows or
                                // profiles with the same name do not replace it.
                                if (gxObjects.FirstOrDefault(s => s!.LogicalName == register.LogicalName) is null)
                                    gxObjects.Add(register);
                                // A register now covered by a scaler profile no longer counts as
                                // needing a manual read.
                                string? needUpdate = registersNeedReadManualyHashSet.FirstOrDefault(f => f == register.LogicalName);
                                if (needUpdate != null)
                                    registersNeedReadManualyHashSet.Remove(needUpdate);
                                ct.ThrowIfCancellationRequested();
                            }
                        }
                    }
				}
            }
        }

        // The collection is built from the set, so its order follows the set's enumeration, not
        // the meter's object list.
        GXDLMSObjectCollection objColl = new GXDLMSObjectCollection();
        objColl.AddRange(gxObjects);
        // Hands profiles and registers to the protocol together with the runtime folder and XML
        // path.
        ExportUtils.Call(_protocol, "SendDlmsObjects", new object[] { objColl, runtimeFolder, runtimeFullPathXml });
        return true;
    }

    /// <summary>
    /// Per-type converters used by ReadState and ReadStateCore to turn parsed values into strings,
    /// and by DlmsWrite to turn input into the value to send. Object types missing here are
    /// returned with ToString or written unchanged.
    /// </summary>
    private readonly Dictionary<ObjectType, IDlmsStateConverterReaderWriter> _stateConverters = new()
    {
        { ObjectType.ActivityCalendar, new ActivityCalendarConverter(Encoding.ASCII) },
		{ ObjectType.SpecialDaysTable, new SpecialDaysConverter() },
        { ObjectType.Limiter, new LimiterConverter() },
        { ObjectType.Clock, new ClockConverter() },
        { ObjectType.Data, new DataConverter() },
        { ObjectType.Register, new RegisterConverter() },
        { ObjectType.AssociationLogicalName, new AssociationConverter(_cultureInfo) },
        { ObjectType.SecuritySetup, new SecuritySetupConverter(_cultureInfo) },
        { ObjectType.ImageTransfer, new ImageTransferConverter() },
        { ObjectType.IecLocalPortSetup, new IecLocalPortSetupConverter() },
        { ObjectType.IecHdlcSetup, new IecHdlcSetupConverter() },
        { ObjectType.TcpUdpSetup, new TcpUdpSetupConverter() },
        { ObjectType.PushSetup, new PushSetupConverter() },
        { ObjectType.Arbitrator, new ArbitratorConverter() },
        { ObjectType.DisconnectControl, new DisconnectControlConverter() }
    };

    /// <summary>
    /// Converters for method arguments; DlmsMethod casts each entry to IDlmsStateConverterMethod,
    /// so every converter placed here must implement that interface.
    /// </summary>
    private readonly Dictionary<ObjectType, IDlmsStateConverterReaderWriter> _methodConverters = new()
    {
        { ObjectType.SecuritySetup, new SecuritySetupConverter(_cultureInfo) },
        { ObjectType.AssociationLogicalName, new AssociationConverter(_cultureInfo) }
    };

    /// <summary>
    /// Order matters: the configuration keys are read first (a missing key throws), the media
    /// wrapper is built, the protocol's "InitClient" must return true, and only then are
    /// authentication level and interface type asked from the protocol.
    /// </summary>
    public DlmsComm(Protocol protocol, Channel channel, Dictionary<string, string> protocolConfig, Runtime runtime, CultureInfo cultureInfo)
    {
        _runtime = runtime;
        _cultureInfo = cultureInfo;
        _captureRegisterScalers = new Dictionary<string, double>();
        _dlmsResentCount = Convert.ToInt32(protocolConfig["DLMS_RESEND_COUNT"]);
        _dlmsWaitTime = TimeSpan.Parse(protocolConfig["DLMS_WAIT_TIME"]);
        _protocol = protocol;
        // The channel is wrapped but not opened here.
        _net = new GuruxMediaWrapper(channel, _dlmsWaitTime, _runtime);
        _runtime.LogDebug("Инициализация протокола");
        // A false or non-bool answer from "InitClient" stops construction: false throws
        // LibrarySettingsInvalid, a null answer fails when unboxed.
        if (!(bool)ExportUtils.Call(_protocol, "InitClient")!)
        {
            throw new LibrarySettingsInvalid("Ошибка в настройках протокола", "Dlms");
        }

        AuthLevel = GetAuthLevel();
        InterfaceType = GetInterfaceType();
    }

    /// <summary>
    /// Установка связи по dlms. Открытие сетевого подключения, открытие сеанса
    /// </summary>
    /// <returns>Признак успешного завершения установки сеанса: 
    /// true - успешно открыт сетевой канал, установлен и открыт сеанс;
    /// false - ошибка установки связи</returns>
    public async Task<bool> StartSession(MapObject? invocationCounterDlmsObject, CancellationToken ct, bool netClose = true, bool netOpen = true)
    {
        // Simple mode (both flags false) reuses an already open channel: it neither opens it, nor
        // sends the initial disconnect, nor closes it on failure.
        bool simple = !netClose && !netOpen;
        _runtime.LogDebug(GetLocalizedString("Log_SessionOpenProcess"));
        if (!simple)
        {
            try
            {
                if (!_net.IsOpen)
                {
                    _net.Open();
                }

                if (!_net.IsOpen)
                {
                    _runtime.LogError(GetLocalizedString("Log_CommChannelNotOpened"));
                    return false;
                }

                // Releases any association the meter may still hold before a new AARQ is sent;
                // errors here are only logged and the method continues.
                await SendDisconnect();
            }
            catch (Exception ex)
            {
                _runtime.LogError($"{GetLocalizedString("Log_SessionPreOpenError")}: {ex.Message}");
            }
        }

        // In simple mode this is the only check that the channel is usable.
        if (!_net.IsOpen)
        {
            _runtime.LogError(GetLocalizedString("Log_CommChannelNotOpened"));
            return false;
        }

        // проверяем необходимость обновления значения счетчика кадров
        if ((bool)ExportUtils.Call(_protocol, "IsReadInvocationCounter")!)
        {
            try
            {
                try
                {
                    // If the preliminary association fails without an exception, the counter is
                    // not read and the method goes on to the main association.
                    if(await Auth(ct))
                    {
                        // A counter is required but the map has no object for it: the preliminary
                        // association is ended and the session fails.
                        if (invocationCounterDlmsObject == null)
                        {
                            if (!simple)
                            {
                                await SendDisconnect();
                                if (netClose)
                                {
                                    _net.Close();
                                }
                            }

                            string mesError = string.Format(GetLocalizedString("Log_SessionOpenError"), GetLocalizedString("Log_FrameCounterLnNotFound"));
                            _runtime.LogError(mesError);
                            return false;
                        }

                        // The counter is read as a raw value and converted to uint; a value that
                        // cannot be converted throws and lands in the catch below, which fails the
                        // session.
                        uint ic = Convert.ToUInt32(await ReadStateDlms(
                            invocationCounterDlmsObject.DlmsObjectInfo.LogicalName,
                            invocationCounterDlmsObject.DlmsObjectInfo.Index,
                            invocationCounterDlmsObject.DlmsObjectInfo.ObjectClass,
                            invocationCounterDlmsObject.DlmsObjectInfo.DataType,
                            ct));
                        // The protocol receives the counter before the main association is built.
                        ExportUtils.Call(_protocol, "UpdateInvocationCounter", new object[] { ic });

                        // Закрыть установленный сеанс для последующего установления основного сеанса
                        await SendDisconnect();
                    }
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch (Exception e)
                {
                    _runtime.LogError(GetLocalizedString("Log_SessionOpenErrorSettingsIncorrect"));
                    _runtime.LogDebug($"{GetLocalizedString("Log_SessionOpenErrorInvocationCounter")}: {e.Message}");
                    _runtime.HandleException(e);
                    await SendDisconnect();
                    if (!simple)
                    {
                        if (netClose)
                        {
                            _net.Close();
                        }
                    }

                    return false;
                }
            }
            finally
            {
                // Runs on every way out of the counter block, including early returns and
                // cancellation, so the protocol's "RestoreProtocol" is always called once the
                // counter step has started.
                ExportUtils.Call(_protocol, "RestoreProtocol");
            }
        }

        try
        {
            if(!await Auth(ct))
            {
                if (!simple)
                {
                    if (netClose)
                    {
                        _net.Close();
                    }
                }

                return false;
            }

            // None and Low authentication need no further step; High and the levels after it in
            // the enumeration continue with the application association.
            if (AuthLevel < Authentication.High)
            {
                return true;
            }

            GXReplyData reply = new();
            // For high-level authentication the protocol supplies the reply-to-challenge packets;
            // the reply is cleared per packet, so only the last answer is parsed.
            byte[][]? data = (ExportUtils.Call(_protocol, "GetApplicationAssociationRequest")) as byte[][];
            if (data != null && data.Length > 0)
            {
                foreach (byte[] item in data)
                {
                    reply.Clear();
                    await ReadDataBlock(item, reply, ct);
                }

                ExportUtils.Call(_protocol, "ParseApplicationAssociationResponse", new object[] { reply.Data });
            }

            _runtime.LogDebug(GetLocalizedString("Log_SessionOpened"));
            return true;
        }
        catch (GXDLMSException err)
        {
            _runtime.HandleException(err);
            string mes = "";
            if(err.ErrorCode == (int)ErrorCode.OtherReason)
            {
                mes = GetLocalizedString("Log_SessionOpenErrorLoginIncorrect");
            }
            else
            {
				mes = string.Format(GetLocalizedString("Log_SessionOpenError"), string.Empty);
			}
			_runtime.LogError(mes);
			_runtime.Notify(new SimpleNotification(() => mes, CeLogLevel.Error));
		}
        catch (TargetInvocationException err)
        {
            _runtime.HandleException(err);
            string mes = GetLocalizedString("Log_SessionOpenErrorAuthSettingsIncorrect");
            _runtime.LogError(mes);
            _runtime.Notify(new SimpleNotification(() => mes, CeLogLevel.Error));
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception err)
        {
            _runtime.HandleException(err);
            string mes = string.Format(GetLocalizedString("Log_SessionOpenError"), err.Message);
            _runtime.LogError(mes);
            _runtime.Notify(new SimpleNotification(() => mes, CeLogLevel.Error));
        }

        // Reached only after an exception was handled above; the channel is closed unless in
        // simple mode or netClose is false.
        if (!simple)
        {
            if (netClose)
            {
                _net.Close();
            }
        }

        return false;
    }

    /// <summary>
    /// Session on the already open channel without opening, disconnecting first, or closing; see
    /// the simple mode in StartSession.
    /// </summary>
    public async Task<bool> StartSessionBasic(MapObject? invocationCounterDlmsObject, CancellationToken ct)
        => await StartSession(invocationCounterDlmsObject, ct, false, false);

    /// <summary>
    /// Establishes the association: on HDLC the SNRM/UA link setup comes first, then every AARQ
    /// packet is exchanged and the last reply is parsed as the AARE. It returns false only when the
    /// protocol gives no AARQ packets; every other failure propagates to the caller.
    /// </summary>
    private async Task<bool> Auth(CancellationToken ct)
    {
        try
        { 
            if (InterfaceType == InterfaceType.HDLC)
            {
                await SNRMRequest(ct);
            }

            // A null, non-array or empty AARQ answer is treated as a failed association rather
            // than an exception.
            if ((ExportUtils.Call(_protocol, "AARQRequest")) is not byte[][] data || data.Length == 0)
            {
                _runtime.LogDebug(string.Format(GetLocalizedString("Log_SessionOpenError"), "AARQRequest"));
                return false;
            };

            GXReplyData reply = new();
            foreach (byte[] item in data)
            {
                reply.Clear();
                await ReadDataBlock(item, reply, ct);
            }

            // Parse reply.
            try { ExportUtils.Call(_protocol, "ParseAAREResponse", new object[] { reply.Data }); }
            catch (TargetInvocationException) { throw; }
            reply.Clear();
        }
        catch(Exception)
        {
            throw;
        }
        return true;
    }


    /// <summary>
    /// Accepts the protocol's answer by its text, so either an enumeration name such as "Low" or a
    /// number parses; null or unparsable text throws UnsupportedDataException.
    /// </summary>
    public Authentication GetAuthLevel()
    {
        object? authLevel = ExportUtils.Call(_protocol, "AuthLevel");
        if (authLevel != null)
        {
            if (Enum.TryParse(authLevel?.ToString(), out Authentication result))
            {
                return result;
            }
        }

        throw new UnsupportedDataException("Не удалось определить уровень авторизации");
    }

    /// <summary>
    /// Same conversion as GetAuthLevel for the interface type; used to decide whether SNRM is sent.
    /// </summary>
    public InterfaceType GetInterfaceType()
    {
        object? interfaceType = ExportUtils.Call(_protocol, "GetInterfaceType");
        if (interfaceType != null)
        {
            if (Enum.TryParse(interfaceType?.ToString(), out InterfaceType result))
            {
                return result;
            }
        }

        throw new UnsupportedDataException("Не удалось определить коммуникационный профиль");
    }

    /// <summary>
    /// Reads the protocol's answer by property names CheckResult, Description and ResultValue, so
    /// any type with those three properties works. If a property is missing or of the wrong type,
    /// the default failure result is kept, the error is logged under the resource key "Log_" plus
    /// its description, and UnsupportedDataException is thrown.
    /// </summary>
    public string GetFrameCounterLn()
    {
        object? value = (ExportUtils.Call(_protocol, "GetFrameCounterLn"))!;
        var result = new Result<string>(false, "Protocol returned incorrect frame counter ln", string.Empty);

        PropertyInfo[]? properties = value?.GetType().GetProperties();
        PropertyInfo? checkResult = properties?.FirstOrDefault(f => f.Name == "CheckResult");
        PropertyInfo? description = properties?.FirstOrDefault((PropertyInfo f) => f.Name == "Description");
        PropertyInfo? subResult = properties?.FirstOrDefault((PropertyInfo f) => f.Name == "ResultValue");


        if (checkResult != default && description != default && subResult != default)
        {
            // Each property value is converted to its declared type before the type checks;
            // CheckResult must end up a bool and both strings non-null for the answer to be used.
            object? cres = Convert.ChangeType(checkResult.GetValue(value), checkResult.PropertyType);
            string? descr = Convert.ChangeType(description.GetValue(value), description.PropertyType) as string;
            string? sres = Convert.ChangeType(subResult.GetValue(value), subResult.PropertyType) as string;
            if (cres is bool checkResultValue && descr is not null && sres is not null)
            {
                result = new Result<string>(checkResultValue, descr, sres);
            }
        }

        if(!result.CheckResult)
        {
            // The description is used as a resource key suffix, e.g. description "X" looks up
            // "Log_X"; a missing resource shows the key itself.
            _runtime.LogError(GetLocalizedString("Log_" + result.Description));
            throw new UnsupportedDataException(GetLocalizedString("Log_" + result.Description), true);
        }

        return result.ResultValue;
    }

    /// <summary>
    /// Завершение сессии dlms. Закрытие сессии, сетевого подключения
    /// </summary>
    /// <returns>Признак успешного завершения закрытия сеанса:
    /// true - успешно закрыт сеанс и сетевой канал
    /// false - не удалось закрыть сеанс, сеанс не закрыт</returns>
    public async Task<bool> CompleteSession(bool netClose = true)
    {
        try
        {
            if (_net.IsOpen)
            {
                var res = await SendDisconnect();
                _runtime.LogDebug($"{GetLocalizedString("Log_SessionClosed")} {res}");
                return true;
            }
        }
        catch (Exception ex)
        {
            _runtime.LogDebug(string.Format(GetLocalizedString("Log_SessionCloseError"), ex.Message));
        }
        finally
        {
            if (netClose)
                _net.Close();
        }

        return false;
    }


    /// <summary>
    /// Чтение профилей. с ограничением по времени 
    /// </summary>
    /// <param name="objectObis">obis код profile generic</param>
    /// <param name="ct"></param>
    /// <returns>Если прочитан объект захвата, то в результат помещается кортеж из объектов захвата и входные значения из поиска в профиле.
    /// Если прочитан хотя бы один объект захвата, то возвращается результат поиска, в противном случае - пустой массив</returns>
    /// <exception cref="UnsupportedDataException"></exception>
    public async Task<object[]> ReadProfileGeneric(string objectObis, DateTime dtStart, DateTime dtEnd, CancellationToken ct = default, bool checkRegister = false)
    {
        object[] result = new object[] { };

        var captures = await GetProfileGenericCaptureObjects(objectObis, null, checkRegister);
        if (captures != null)
        {
            try
            {
                // Failures other than cancellation and UnsupportedDataException are logged and
                // rewrapped as UnsupportedDataException.
                var data = await ReadProfileGenericRecordsByRange(objectObis, captures, dtStart, dtEnd, ct);
                if (data != null)
                {
                    result = new object[] { captures, data };
                }
                else
                {
                    return Array.Empty<object>();
                }
            }
            catch (OperationCanceledException) { throw; }
            catch (UnsupportedDataException) { throw; }
            catch (Exception ex)
            {
                _runtime.HandleException(ex);
                throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_ReadRecordsError"), ex.Message), true);
            }
        }
        else
        {
            throw new UnsupportedDataException(GetLocalizedString("Log_CaptureObjectsEmpty"), true);
        }

        return result;
    }

    /// <summary>
    /// Чтение архивов (инструментальных профилей мощности). без ограничения по времени
    /// </summary>
    /// <param name="objectObis">Obis код журнала с профилем загрузки</param>
    /// <param name="ct"></param>
    /// <returns>Кортеж из объектов захвата профиля загрузки и значений профиля загрузки</returns>
    /// <exception cref="UnsupportedDataException"></exception>
    public async Task<object[]> ReadProfileGeneric(string objectObis, CancellationToken ct = default, bool checkRegister = false)
    {
        object[] result = new object[] { };

        var captures = await GetProfileGenericCaptureObjects(objectObis, null, checkRegister );
        if (captures != null)
        {
            try
            {
                var data = await ReadProfileGenericRecord(objectObis, ct);
                if (data != null)
                {
                    result = new object[] { captures, data };
                }
                else
                {
                    return Array.Empty<object>();
                }
            }
            catch (OperationCanceledException) { throw; }
            catch (UnsupportedDataException) { throw; }
            catch (Exception ex)
            {
                throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_ReadRecordsError"), ex.Message), true);
            }
        }
        else
        {
            throw new UnsupportedDataException(GetLocalizedString("Log_CaptureObjectsEmpty"), true);
        }

        return result;
    }

    /// <summary>
    /// Reads the whole buffer with checkRegister set, so scaler reads are limited to the selected
    /// captures and their failures do not stop the read. Unlike the other overloads, a null buffer
    /// or null capture list ends in the same UnsupportedDataException, and errors from the reads
    /// propagate unchanged.
    /// </summary>
    public async Task<object[]> ReadProfileGeneric(string objectObis, List<MapObject> selectedDlmsCaptures, CancellationToken cancellationToken = default)
    {
        object[] result = new object[] { };

        // need read objects
        var captures = await GetProfileGenericCaptureObjects(objectObis, 
            selectedDlmsCaptures, true);
        if (captures != null)
        {
            object[][]? data = await ReadProfileGenericRecord(objectObis, cancellationToken);
            if (data != null)
            {
                result = new object[] { captures, data };
            }
        }

        if(result.Any())
            return result;

        throw new UnsupportedDataException($"Возникла ошибка при получении объектов захвата для {objectObis}", true);
    }

    /// <summary>
    /// Метод получает состояние (атрибут, переменную) объекта протокола dlms - через send-receive параметры
    /// </summary>
    /// <param name="objectObis">Obis код объекта интерфейса</param>
    /// <param name="attributeIndex">Индекс атрибута объекта интерфейса</param>
    /// <param name="objectType">Тип объекта интерфейса</param>
    /// <returns>Значение чтения указанного атрибута</returns>
    /// <exception cref="UnsupportedDataException">Ошибка, при отсутствии объекта или ошибки при чтении объекта</exception>
    public async Task<string> ReadState(string objectObis, int attributeIndex, ObjectType objectType, DataType attributeDataTypeUI, CancellationToken cancellationToken = default)
    {
        object? packet = ExportUtils.Call(_protocol, "Read", new object[] { objectObis, attributeIndex, objectType });
        // No request packet means the protocol could not build a read for this object, so no
        // exchange is attempted.
        if (packet is null)
        {
            string mesError = string.Format(GetLocalizedString("Log_ReadError"), objectObis,
                GetLocalizedString("Log_OperationPackageEmptyArray"));
            _runtime.LogError(mesError);
            throw new UnsupportedDataException(mesError, true);
        }

        try
        {
            // The cast sits inside the try, so a packet of another type ends in the general catch
            // as UnsupportedDataException.
            GXReplyData reply = await Read((byte[][])packet, cancellationToken);
            var parsedValue = ExportUtils.Call(_protocol, "ParseReadResult", new object[] { reply, objectObis, objectType, attributeIndex, attributeDataTypeUI });
            if (parsedValue != null && _stateConverters.TryGetValue(objectType, out var converter))
            {
                return converter.Parse(parsedValue, attributeIndex, attributeDataTypeUI);
            }

            return (parsedValue?.ToString() ?? string.Empty);
        }
        catch (GXDLMSException ex)
        {
            if (ex.ErrorCode == (int)ErrorCode.UndefinedObject ||
                ex.ErrorCode == (int)ErrorCode.HardwareFault)
            {
                throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_ObjectUnavailable"), objectObis),
                    true);
            }
            else
            {
                string mesError = GetLocalizedString("Log_StateReadError");
                throw new UnsupportedDataException(string.Format(mesError, objectObis, attributeIndex, objectType,
                    GetLocalizedString("Log_ErrorCode" + ((ErrorCode)ex.ErrorCode).ToString())));
            }
        }
        catch(OperationCanceledException) { throw; }
        catch (Exception ex)
        {
            _runtime.HandleException(ex);
            string mesError = GetLocalizedString("Log_StateReadError");
            throw new UnsupportedDataException(string.Format(mesError, objectObis, attributeIndex, objectType,
                ex.Message));
        }
    }

    /// <summary>
    /// Чтение состояния объекта
    /// </summary>
    /// <param name="objectObis"></param>
    /// <param name="attributeIndex"></param>
    /// <param name="objectType"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    /// <exception cref="UnsupportedDataException"></exception>
    public async Task<string> ReadStateCore(string objectObis, int attributeIndex, ObjectType objectType, DataType attributeDataTypeUI, CancellationToken cancellationToken = default)
    {
        object? packet = ExportUtils.Call(_protocol, "Read", new object[] { objectObis, attributeIndex, objectType });
        if (packet is not null)
        {
            try
            {
                GXReplyData reply = await Read((byte[][])packet, cancellationToken);
                var parsedValue = ExportUtils.Call(_protocol, "ParseReadResult", new object[] { reply, objectObis, objectType, attributeIndex, attributeDataTypeUI });
                if (parsedValue != null && _stateConverters.TryGetValue(objectType, out var converter))
                {
                    return converter.Parse(parsedValue, attributeIndex, attributeDataTypeUI);
                }

                return (parsedValue?.ToString() ?? string.Empty);
            }
            catch
            {
                throw;
            }
        }
        else
        {
            string mesError = GetLocalizedString("Log_StateReadError");
            throw new UnsupportedDataException(string.Format(mesError, objectObis, attributeIndex, objectType,
                    string.Empty), true);
        }
    }

    /// <summary>
    /// Чтение состояния объекта в формате dlms (для чтения некоторых объектов нужно провести предварительную
    /// обработку)
    /// </summary>
    /// <param name="objectObis"></param>
    /// <param name="attributeIndex"></param>
    /// <param name="objectType"></param>
    /// <param name="attributeDataTypeUI"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    /// <exception cref="UnsupportedDataException"></exception>
    public async Task<object> ReadStateDlms(string objectObis, int attributeIndex, ObjectType objectType,
        DataType attributeDataTypeUI, CancellationToken cancellationToken = default)
    {
        if (ExportUtils.Call(_protocol, "Read", new object[] { objectObis, attributeIndex, objectType }) is byte[][] packet)
        {
            try
            {
                var reply = await Read(packet, cancellationToken);
                // Traces the reply bytes as decimal numbers separated by spaces.
                _runtime.LogTrace($"чтение состояния: {String.Join(' ', reply.Data.Data)}, {objectObis}, {objectType}, {attributeDataTypeUI}");
                return ExportUtils.Call(_protocol, "ParseReadResult",
                    new object[] { reply, objectObis, objectType, attributeIndex, attributeDataTypeUI })!;
            }
            catch (GXDLMSException ex)
            {
                if (ex.ErrorCode == (int)ErrorCode.UndefinedObject)
                {
                    throw new UnsupportedDataException(
                        string.Format(GetLocalizedString("Log_ObjectUnavailable"), objectObis), true);
                }
                else
                {
                    // UnmatchedType is additionally passed to the runtime handler and traced
                    // before being rethrown like the other codes.
                    if (ex.ErrorCode == (int)ErrorCode.UnmatchedType)
                    {
                        _runtime.HandleException(ex);
                        _runtime.LogTrace($"ошибка при чтении состояния: {ex.ErrorCode}, {ex.Message}");
                    }
                    string mesError = GetLocalizedString("Log_StateReadError");
                    throw new UnsupportedDataException(string.Format(mesError, objectObis, attributeIndex, objectType,
                        GetLocalizedString("Log_ErrorCode" + ((ErrorCode)ex.ErrorCode).ToString())));
                }
            }
            catch(OperationCanceledException) { throw; }
            catch (Exception ex)
            {
                string mesError = GetLocalizedString("Log_StateReadError");
                throw new UnsupportedDataException(string.Format(mesError, objectObis, attributeIndex, objectType,
                    ex.Message));
            }
        }
        else
        {
            string mesError = GetLocalizedString("Log_StateReadError");
            throw new UnsupportedDataException(string.Format(mesError, objectObis, attributeIndex, objectType,
                string.Format(GetLocalizedString("Log_UnsupportedObject"), objectObis)), true);
        }
    }

    /// <summary>
    /// Вызывает метод объекта протокола dlms  - через send-receive параметры
    /// </summary>
    /// <param name="objectObis">Obis код объекта интерфейса</param>
    /// <param name="methodIndex">Индекс метода объекта интерфейса</param>
    /// <param name="objectType">Тип объекта интерфейса</param>
    /// <param name="methodValueDataType">Тип значения атрибута</param>
    /// <param name="methodValue">Значение атрибута</param>
    /// <returns></returns>
    /// <exception cref="UnsupportedDataException">Ошибка, при отсутствии объекта или ошибки при чтении объекта</exception>
    public async Task<bool> DlmsMethod(string objectObis, int methodIndex, ObjectType objectType, 
        object? methodValue, DataType methodValueDataType)
    {
        object parsedMethodValue;
        if (_methodConverters.TryGetValue(objectType, out var converter))
        {
            parsedMethodValue = ((IDlmsStateConverterMethod)converter).Parse(methodValue, methodIndex, methodValueDataType);
        }
        else
        {
            parsedMethodValue = methodValue;
        }
        
        // Needs _version set earlier by one of the object loaders.
        if (ExportUtils.Call(_protocol, "Method", new object[] { objectObis, methodIndex, objectType, parsedMethodValue, methodValueDataType, _version.Spodes }) is object result)
        {
            Result<byte[][]> subRes = new Result<byte[][]>(false, "Protocol returned incorrect method value", Array.Empty<byte[]>());
            PropertyInfo[]? properties = result.GetType().GetProperties();
            PropertyInfo? checkResult = properties.FirstOrDefault(f => f.Name == "CheckResult");
            PropertyInfo? description = properties.FirstOrDefault(f => f.Name == "Description");
            PropertyInfo? resultValue = properties.FirstOrDefault(f => f.Name == "ResultValue");
            if (checkResult != default && description != default && resultValue != default)
            {
                object? cres = Convert.ChangeType(checkResult.GetValue(result), checkResult.PropertyType);
                string? descr = Convert.ChangeType(description.GetValue(result), description.PropertyType) as string;
                byte[][]? res = Convert.ChangeType(resultValue.GetValue(result), resultValue.PropertyType) as byte[][];
                if (cres is bool checkResultValue && descr is not null && res is not null)
                {
                    subRes = new Result<byte[][]>(checkResultValue, descr, res);
                }
            }

            if (!subRes.CheckResult)
            {
                _runtime.LogError(GetLocalizedString("Log_" + subRes.Description));
                throw new UnsupportedDataException(GetLocalizedString("Log_" + subRes.Description), true);
            }

            byte[][] data = subRes.ResultValue;

            // Read data.
            try
            {
                GXReplyData reply = new GXReplyData();
                // No cancellation token is passed, so a method exchange runs to its end or its
                // resend limit.
                if (!await ReadDataBlock(data, reply))
                {
                    _runtime.LogError(string.Format(GetLocalizedString("Log_MethodError"), objectObis, new GXDLMSException((int)reply.Error)));
                    return false;
                }

                return true;
            }
            catch (GXDLMSException ex)
            {
                // DLMS errors from the device become CommandCantBeExecutedException, named through
                // "Log_ErrorCode" plus the code name.
                throw new CommandCantBeExecutedException(string.Format(GetLocalizedString("Log_MethodError"), objectObis,
                    GetLocalizedString("Log_ErrorCode" + ((ErrorCode)ex.ErrorCode).ToString())));
            }
            catch(OperationCanceledException) { throw; }
            catch (Exception ex)
            {
                throw new CommandCantBeExecutedException(string.Format(GetLocalizedString("Log_MethodError"), objectObis, ex));
            }
        }
        return false;
    }

    /// <summary>
    /// Method 2 (capture) with an Int8 zero argument.
    /// </summary>
    public async Task<bool> DlmsMethodProfileGenericCapture(string objectObis)
    {
        return await DlmsMethod(objectObis, 2, ObjectType.ProfileGeneric, 0, DataType.Int8);
    }

    /// <summary>
    /// Writes one attribute. The value goes through the state converter for the object type when
    /// one exists; a null result is refused. The protocol builds the packets, which are exchanged,
    /// and true means the meter answered without error. Every failure except cancellation leaves as
    /// UnsupportedDataException.
    /// </summary>
    public async Task<bool> DlmsWrite(string objectObis, int attributeIndex, ObjectType objectType, 
        object? value, DataType attributeDataTypeUI, CancellationToken ct = default)
    {
        try
        {
            _runtime.LogTrace($"обработка перед записью значения {value}, " +
                              $"типа {value.GetType()}, " +
                              $"атрибут {attributeIndex}, " +
                              $"тип атрибута {attributeDataTypeUI}");
            object? parsedValue;
            if (_stateConverters.TryGetValue(objectType, out var converter))
            {
                parsedValue = converter.Parse(value, attributeIndex, attributeDataTypeUI, _runtime);
            }
            else
            {
                parsedValue = value;
            }

            // This exception is raised inside the try, so the general catch below wraps it again
            // and its text ends up inside the write error message.
            if (parsedValue == default)
            {
                throw new UnsupportedDataException($"Некорректное значение {value} для записи {objectObis}, {attributeIndex}", true);
            }
            _runtime.LogTrace($"формирование пакета для отправки у ПУ,"
                              + $"значения {value}, атрибута {attributeIndex}, типа {attributeDataTypeUI}, "
                              + $"отправляется {parsedValue}, типа {parsedValue.GetType()}");

            // A non-array answer from "Write" is logged and reported as false instead of throwing.
            if (ExportUtils.Call(_protocol, "Write", 
                    new object[] { objectObis, attributeIndex, objectType, parsedValue, attributeDataTypeUI }) is not byte[][] dataToSend)
            {
                string mesError = string.Format(GetLocalizedString("Log_WriteError"), objectObis,
                    GetLocalizedString("Log_OperationPackageEmptyArray"));
                _runtime.LogError(mesError);
                return false;
            }

            GXReplyData reply = new GXReplyData();
            _runtime.LogTrace($"сформированный пакет {string.Join((char)32, dataToSend)} "
                + $"(значение {value} отправляется {parsedValue} тип {attributeDataTypeUI})");
            // Read data.
            if (!await ReadDataBlock(dataToSend, reply, ct))
            {
                throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_WriteError"), objectObis,
                    GetLocalizedString("Log_ErrorCode" + ((ErrorCode)reply.Error).ToString())));
            }

            // Parse reply.
            return true;
        }
        catch (GXDLMSException ex)
        {
            throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_WriteError"), objectObis,
                GetLocalizedString($"Log_ErrorCode{(ErrorCode)ex.ErrorCode}")));
        }
        catch(OperationCanceledException) { throw; }
        catch (Exception ex)
        {
            throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_WriteError"), objectObis, ex.Message));
        }
    }

    /// <summary>
    /// Поддержка сеанса
    /// </summary>
    public async Task<bool> KeepAlive(CancellationToken ct)
    {
        var ln = new Sto.CurrentAssociation();
        try
        {
            var res = await ReadStateDlms(ln.LogicalName, ln.Index, ObjectType.AssociationLogicalName, ln.Type, ct);
            return res != null && !string.IsNullOrWhiteSpace(res.ToString());
        }
        catch (Exception e)
        {
            _runtime.LogError($"При поддержке сеанса возникла ошибка {e}");
        }

        return false;
    }

    /// <summary>
    /// Parses bytes already received elsewhere, with no exchange: the bytes are put into a reply as
    /// its value with the given data type and passed to "ParseReadResult". A null parse result
    /// throws.
    /// </summary>
    public string ParseStateValue(string objLogicalName, ObjectType objClass, int attributeIndex, DataType dataType, byte[] data)
    {
        GXReplyData reply = new();
        reply.Value = data;
        reply.DataType = dataType;

        object? value = ExportUtils.Call(_protocol, "ParseReadResult", new object[] { reply, objLogicalName, objClass, attributeIndex, dataType });
        return value!.ToString() ?? string.Empty;
    }

    #region Dlms методы

    /// <summary>
    /// Отправляет запрос и читает ответ в соответствии с протоколом dlms
    /// Полностью вычитывает данные из ответа, и помещает их в кулекцию reply
    /// </summary>
    /// <param name="data">Отправляемый пакет данных</param>
    /// <param name="reply">Объект для помещения данных из ответа</param>
    /// <returns></returns>
    private async Task ReadDataBlock(byte[] data, GXReplyData reply, CancellationToken ct = default)
    {
        await ReadDLMSPacket(data, reply, ct);
        while (reply.IsMoreData)
        {
            if (reply.IsStreaming())
            {
                data = null!;
            }
            else
            {
                data = (byte[])ExportUtils.Call(_protocol, "ReceiverReady", new object[] { reply })!;
            }

            await ReadDLMSPacket(data, reply, ct);
        }
    }

    /// <summary>
    /// Выполняет чтение пачки пакетов данных протокола DLMS
    /// </summary>
    /// <param name="data">Пачка отправляемых пакетов данных</param>
    /// <param name="reply">Объект для помещения данных из ответа</param>
    /// <returns></returns>
    private async Task<bool> ReadDataBlock(byte[][] data, GXReplyData reply, CancellationToken ct = default)
    {
        if (data != null)
        {
            foreach (byte[] it in data)
            {
                reply.Clear();
                await ReadDataBlock(it, reply, ct);
            }

            return reply.Error == 0;
        }

        return true;
    }

    /// <summary>
    /// SNRM запрос
    /// </summary>
    private async Task SNRMRequest(CancellationToken ct)
    {
        byte[] data = (byte[])ExportUtils.Call(_protocol, "SNRMRequest")!;
        if (data != null)
        {
            GXReplyData reply = new GXReplyData();
            await ReadDataBlock(data, reply, ct);
            ExportUtils.Call(_protocol, "ParseUAResponse", new object[] { reply.Data });
        }
    }


    /// <summary>
    /// Чтение пакета данных dlms с использованием отправки и получения данных с объектом сетевого канала.
    /// В случае наличия в ответном пакете данных запроса о непрочитанных частях пакета, метод повторяет отправку, и получает остаток данных
    /// </summary>
    /// <param name="data">Пачка пакетов данных для отправки по протоколу dlms</param>
    /// <param name="reply">Объект для помещения полученных данных от прибора учета</param>
    /// <returns></returns>
    private async Task ReadDLMSPacket(byte[] data, GXReplyData reply, CancellationToken ct = default)
    {
        // Nothing happens when there is no packet and the reply is not streaming; ReadDataBlock
        // relies on this when it passes null in streaming mode.
        if (data != null || reply.IsStreaming())
        {
            GXReplyData notify = new();
            reply.Error = 0;
            // End-of-packet byte given to the receive parameters, with the frame size as the byte
            // count to expect.
            byte eop = 0x7e;
            int pos = 0;
            bool succeeded = false;
            GXByteBuffer rd = new();
            // Frame size is asked with an empty buffer for the first receive; in phase two it is
            // asked again with the received bytes.
            int frameSize = (int)ExportUtils.Call(_protocol, "GetFrameSize", new object[] { rd })!;
            ReceiveParameters<byte[]> p = new ReceiveParameters<byte[]>();
            p.Eop = eop;
            p.Count = frameSize;
            p.AllData = true;
            p.WaitTime = (int)_dlmsWaitTime.TotalMilliseconds;
            //Loop until whole DLMS packet is received.
            do
            {
                ct.ThrowIfCancellationRequested();

                if (!reply.IsStreaming())
                {
                    p.Reply = null;
                    await _net.Send(data, ct);
                }

                if (await _net.Receive(p, ct))
                {
                    succeeded = true;
                }
                else
                {
                    ++pos;
                    if (pos >= _dlmsResentCount)
                    {
                        throw new Exception(GetLocalizedString("Log_FailedToReceiveReply"));
                    }
                    else
                    {
                        // Without an end-of-packet byte, a resend waits for at least one byte.
                        if (p.Eop == null)
                        {
                            p.Count = 1;
                        }

                        _runtime.LogDebug(string.Format(GetLocalizedString("Log_DataSendFailedTryResend"), pos));
                    }
                }
            } while (succeeded == false && (pos != _dlmsResentCount || _dlmsResentCount == 0));

            rd = new GXByteBuffer(p.Reply);
            try
            {
                // Phase two gets its own resend budget; resends here repeat the whole original
                // request.
                pos = 0;
                while (!(bool)ExportUtils.Call(_protocol, "GetData", new object?[] { rd, reply, notify })!)
                {
                    ct.ThrowIfCancellationRequested();

                    p.Reply = null;
                    // A complete notification inside the data stream is logged (PrimeDc) or
                    // translated to XML, then cleared, and parsing continues without receiving new
                    // bytes.
                    if (notify.IsComplete && notify.Data.Data != null && !notify.IsMoreData)
                    {
                        if(notify.PrimeDc is not null)
                        {
                            _runtime.LogWarning($"{notify.PrimeDc}");
                        }
                        else
                        {
                            string msg;
                            new GXDLMSTranslator(TranslatorOutputType.SimpleXml).DataToXml(notify.Data, out msg);
                        }
                        notify.Clear();
                        continue;
                    }

                    if (p.Eop == null)
                    {
                        p.Count = (int)ExportUtils.Call(_protocol, "GetFrameSize", new object[] { rd })!;
                    }

                    while (await _net.Receive(p, ct) == false)
                    {
                        ct.ThrowIfCancellationRequested();

                        ++pos;
                        if (pos >= _dlmsResentCount)
                        {
                            throw new Exception(GetLocalizedString("Log_FailedToReceiveReply"));
                        }
                        else
                        {
                            p.Reply = null;
                            await _net.Send(data, ct);
                            _runtime.LogDebug(string.Format(GetLocalizedString("Log_DataSendFailedTryResend"), pos));
                        }
                    }

                    // Newly received bytes are added to the buffer so "GetData" sees everything
                    // received so far.
                    rd.Set(p.Reply);
                }
            }
            catch (TargetInvocationException ex)
            {
                // Errors thrown inside named protocol calls are described by
                // TargetInvocationExceptionParser; the description is then used as a resource key,
                // so untranslated text passes through unchanged.
                string description = TargetInvocationExceptionParser.Parse(ex);
                if (string.IsNullOrEmpty(description))
                {
                    description = string.Format(GetLocalizedString("Log_ExchangeWithError"), ex.Message);
                }

                _runtime.HandleException(ex);
                throw new UnsupportedDataException(GetLocalizedString(description), true);
            }
            catch(OperationCanceledException) { throw; }
            catch (Exception ex)
            {
                _runtime.LogError($"Ошибка чтение пакета: {ex}");
                throw;
            }

            if (reply.Error != 0)
            {
                // Error code -2 pauses one second and repeats the same packet into the same reply,
                // for as long as that code keeps coming back.
                if (reply.Error == -2)
                {
                    System.Threading.Thread.Sleep(1000);
                    await ReadDLMSPacket(data, reply, ct);
                }
                else
                {
                    // Code -4 is not logged, but like every other non-zero code it is thrown as
                    // GXDLMSException.
                    if (reply.Error != -4)
                    {
                        string mes = string.Format(GetLocalizedString("Log_ExchangeWithError"), GetLocalizedString("Log_ErrorCode" + ((ErrorCode)reply.Error).ToString()));
                        _runtime.LogDebug(mes);
                    }

                    throw new GXDLMSException((int)reply.Error);
                }
            }
        }
    }

    /// <summary>
    /// Выполняет чтение данных объекта. В случае любых ошибок, выбрасывает исключение
    /// </summary>
    /// <param name="DLMSObjectPackage">Пачка пакетов dlms, на чтение объекта</param>
    /// <returns>GXReply - структура для хранения всех данных из полученного ответа прибора учета</returns>
    /// <exception cref="GXDLMSException"></exception>
    private async Task<GXReplyData> Read(byte[][] DLMSObjectPackage, CancellationToken ct = default)
    {
        GXReplyData reply = new GXReplyData();
        if (!await ReadDataBlock(DLMSObjectPackage, reply, ct))
        {
            throw new GXDLMSException((int)reply.Error);
        }

        return reply;
    }

    /// <summary>
    /// Выполняет чтение всех объектов выбранного обязательного функционала - при необходимости обновляет
    /// </summary>
    /// <returns></returns>
    /// <exception cref="UnsupportedDataException"></exception>
    private async Task<object?> GetProfileGenericCaptureObjects(string profileGenericObis, List<MapObject>? selectedDlmsCaptures = null , bool checkRegister = false, CancellationToken ct = default)
    {
        // The profile must exist in the loaded model; the meter is not asked here.
        if (ExportUtils.Call(_protocol, "GetDlmsObjectsByLnName", new object[] { profileGenericObis, true }) is not GXDLMSProfileGeneric profileGeneric)
        {
            throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_ObjectUnavailable"), profileGenericObis), true);
        }

        var captures = profileGeneric.CaptureObjects;
        if (!checkRegister)
        {
            var objs = captures.Where(w => w.Key.ObjectType == ObjectType.Register 
            && (w.Key as GXDLMSRegister)!.Unit == Unit.None).Select(s => s.Key);
            // Cancellation token of this method is passed on, but public callers use the default
            // token.
            var (readScalerOK, updateCaptures) = await ReadScalerUnits(objs, false, ct);
            if (!readScalerOK)
            {
                _runtime.LogError($"Журнал {profileGenericObis} не будет прочитан, т.к. не все объекты захвата прочитались");
                throw new UnsupportedDataException($"Журнал {profileGenericObis} не будет прочитан, т.к. не все объекты захвата прочитались", true);
            }
            else if (updateCaptures)
            {
				// After any scaler read the profile is looked up again and its capture list taken
				// from the fresh lookup; if the lookup now fails, the earlier list is returned.
				profileGeneric = ExportUtils.Call(_protocol, "GetDlmsObjectsByLnName", new object[] { profileGenericObis, true }) as GXDLMSProfileGeneric;

				if (profileGeneric == null)
                    return captures;
				captures = profileGeneric.CaptureObjects;
			}

			return captures;
		}
		else
		{
			// Only objects whose attribute list contains a read-write attribute, or registers
			// without a unit, take part.
			var objs = captures.Where(x => x.Key.Attributes.Any(a => a.Access == AccessMode.ReadWrite) 
            || (x.Key.ObjectType == ObjectType.Register && (x.Key as GXDLMSRegister)!.Unit == Unit.None))
				.Select(s => s.Key);
            if (selectedDlmsCaptures != null)
            {
                objs = objs.Where(w => selectedDlmsCaptures.Select(s => s.DlmsObjectInfo.LogicalName).Contains(w.LogicalName));
			}
			// The success flag is ignored here, so a failed scaler read still lets the profile be
			// read.
			var (readScalerOK, updateCaptures) = await ReadScalerUnits(objs, false, ct);
            if (updateCaptures)
            {
                // перечитываем измененные объекты профиля, чтобы получить обновленную информацию о захватах
                profileGeneric = ExportUtils.Call(_protocol, "GetDlmsObjectsByLnName", new object[] { profileGenericObis, true }) as GXDLMSProfileGeneric;
                if (profileGeneric == null)
                    return captures;

                // выставляем обновленные объекты захвата
                captures = profileGeneric.CaptureObjects;
            }

            return captures;
        }
    }
    
    /// <summary>
    /// Reads attribute 3 (capture objects) of a profile from the meter. GXDLMSException passes
    /// through unchanged so callers can test its error code; other failures except cancellation
    /// become UnsupportedDataException; no request or no parsed result gives null.
    /// </summary>
    public async Task<object?> ReadProfileGenericCaptureObjects(string profileGenericObis,CancellationToken ct = default)
    {
        object? value = ExportUtils.Call(_protocol, "ProfileGeneric", new object[] { profileGenericObis, 3 });
        if (value != null)
        {
            try
            {
                GXReplyData reply = await Read((byte[][])value, ct);
                var result = ExportUtils.Call(_protocol, "ParseReadResult", new object?[] { reply, profileGenericObis, ObjectType.ProfileGeneric, 3, null });
                if (result != null)
                {
                    return result;
                }
            }
            catch (GXDLMSException) { throw; }
            catch (OperationCanceledException) { throw; }
            catch (Exception ex)
            {
                throw new UnsupportedDataException(string.Format(GetLocalizedString("Log_CapturesReadError"), ex.Message));
            }
        }
        return default;
    }

    /// <summary>
    /// Выполняет чтение архивов с постраничным чтением
    /// </summary>
    /// <returns>Entry[x][objectCaptures.Count]: объекты, прочитанные из профиля объекта обычного архива диапазоном по времени</returns>
    /// <exception cref="UnsupportedDataException"></exception>
    private async Task<object[][]?> ReadProfileGenericRecordsByRange(string profileGenericObis, object captures, DateTime dtStart, DateTime dtEnd, CancellationToken ct = default)
    {
        GXReplyData reply = new GXReplyData();
        object? value = ExportUtils.Call(_protocol, "ReadRowsByRange", new object[] { profileGenericObis, captures, dtStart, dtEnd });
        if (value != null)
        {
            if (await ReadDataBlock((byte[][])value, reply, ct))
            {
                var updatedValue = ExportUtils.Call(_protocol, "UpdateValue", new object[] { profileGenericObis, captures, 2, reply.Value }) as object[][];
                if (updatedValue != null)
                {
                    return updatedValue;
                }
            }
        }

        return null;
    }


    /// <summary>
    /// Выполняет чтение архивов
    /// </summary>
    /// <returns>Entry[x][objectCaptures.Count]: объекты, прочитанные из профиля объекта обычного архива дейтаграммами из описания</returns>
    /// <exception cref="UnsupportedDataException"></exception>
    private async Task<object[][]?> ReadProfileGenericRecord(string profileGenericObis, CancellationToken ct = default)
    {
        GXReplyData reply = new GXReplyData();
        object? value = ExportUtils.Call(_protocol, "Read", new object[] { profileGenericObis, 2, ObjectType.ProfileGeneric });
        if (value != null)
        {
            if (await ReadDataBlock((byte[][])value, reply, ct))
            {
                return ((object[][])ExportUtils.Call(_protocol, "ParseReadResult", new object?[] { reply, profileGenericObis, ObjectType.ProfileGeneric, 2, null })!);
            }
        }

        return null;
    }

    /// <summary>
    /// Закрытие сессии
    /// </summary>
    /// <returns>0 - Success. Любое другое число - ошибка при закрытии сессии</returns>
    private async Task<short> SendDisconnect()
    {
        GXReplyData reply = new GXReplyData();
        //если устройство не закрыло сессию, а ПК забывается или выкл/вкл
        //то прибор очистит все сессии нефиг зтем напрягать
        if (ExportUtils.Call(_protocol, "DisconnectRequest") is byte[] data)
        {
            string mes = string.Empty;

            try { await ReadDLMSPacket(data, reply); }
            catch (GXDLMSException) { _runtime.LogDebug(string.Format(GetLocalizedString("Log_SessionCloseError"), string.Empty)); }
            catch(OperationCanceledException) { }
            catch (Exception ex)
            {
                mes += ex?.ToString();
            }
            if (!string.IsNullOrWhiteSpace(mes))
            {
                _runtime.LogDebug(string.Format(GetLocalizedString("Log_SessionCloseError"), mes));
            }

            return reply.Error;
        }
        return -1;

    }

    #endregion

    /// <summary>
    /// Looks up an object in the protocol's loaded model by logical name; no exchange with the
    /// meter.
    /// </summary>
    public GXDLMSObject? GetModelDlmsObject(string obis)
    {
        return ExportUtils.Call(_protocol, "GetDlmsObjectsByLnName", new object[] { obis, false }) as GXDLMSObject;
    }

    /// <summary>
    /// Reads one capture value chosen by the model object type. A register without a unit, or with
    /// reReadScalerUnit set, has attribute 3 read first and then the requested attribute. A Data
    /// object is always read at attribute 2, whatever index is passed. An object missing from the
    /// model throws.
    /// </summary>
    public async Task<object?> ReadCapture(string obis, ObjectType objectType, int index, DataType dataType, CancellationToken ct = default, bool reReadScalerUnit = false)
    {
        object? dlmsObject = ExportUtils.Call(_protocol, "GetDlmsObjectsByLnName", new object[] { obis, false });
        if (dlmsObject is GXDLMSRegister obj)
        {
            if (obj.Unit == Unit.None || reReadScalerUnit)
            {
                try
                {
                    // затем читаем значение атрибута
                    await ReadStateDlms(obis, 3,
                        ObjectType.Register, DataType.Enum, ct);
                    return await ReadStateDlms(obis, index,
                        ObjectType.Register, dataType, ct);
                }
                catch
                {
                    throw;
                }
            }
            else
            {
                try
                {
                    return await ReadStateDlms(obis, index,
                        ObjectType.Register, dataType, ct);
                }
                catch
                {
                    throw;
                }
            }
        }
        else if (dlmsObject is GXDLMSData)
        {
            try
            {
                return await ReadStateDlms(obis, 2,
                    ObjectType.Data, dataType, ct);
            }
            catch
            {
                throw;
            }
        }
        else
        {
            throw new UnsupportedDataException($"Объект захвата {obis} отсутствует в моделе устройства", true);
        }
    }

    /// <summary>
    /// Reads attribute 3 of a register whose unit is not set and returns that raw value; for a
    /// register with a known unit it returns the register itself. Read failures are logged and
    /// rethrown as UnsupportedDataException.
    /// </summary>
    public async Task<object?> ReadScalerUnit(GXDLMSRegister register, CancellationToken ct = default)
    {
        if (register.Unit == Unit.None)
        {
            try
            {
                return await ReadStateDlms(register.LogicalName, 3,
                    ObjectType.Register, DataType.Enum, ct);
            }
            catch(Exception ex)
            {
                _runtime.LogError($"Не удалось прочитать объект захвата {register.LogicalName}: {ex}");
                throw new UnsupportedDataException($"Не удалось прочитать объект захвата {register.LogicalName}", true);
            }
        }
        return register;
    }

    /// <returns>Item1: true - все объекты прочитаны. Item2 - есть вероятность, что объекты обновились</returns>
    public async Task<(bool, bool)> ReadScalerUnits(IEnumerable<GXDLMSObject> objs, bool ignoringError = false, CancellationToken ct = default)
    {
        bool needUpdateCaptures = false;
        if (!objs.Any())
        {
            return (true, needUpdateCaptures);
        }

        // пробегаемся по объектам захвата и читаем скалер единицы у тех объектов захвата, у кого он не прочитан
        foreach (var key in objs)
        {
            // Only objects found in the model are handled; the unit is checked on the model's
            // copy, not on the object passed in.
            if (key != default && ExportUtils.Call(_protocol, "GetDlmsObjectsByLnName", new object[] { key.LogicalName, false }) is GXDLMSObject obj)
            {
                if (obj is GXDLMSRegister register)
                {
                    if (register.Unit == Unit.None)
                    {
                        try
                        {
                            // затем читаем значение атрибута
                            var val = await ReadStateDlms(register.LogicalName, 3,
                                ObjectType.Register, DataType.Enum, ct);
                            if (val == default)
                            {
                                if (ignoringError)
                                    continue;
                                else
                                    return (false, needUpdateCaptures);
                            }
                            needUpdateCaptures = true;
                        }
                        catch (UnsupportedDataException ex)
                        {
                            _runtime.LogError($"Не удалось прочитать объект захвата {register.LogicalName}: {ex}");
                            if (ignoringError)
                                continue;
                            else
                                return (false, needUpdateCaptures);
                        }
                        catch(OperationCanceledException) { throw; }

                        ct.ThrowIfCancellationRequested();
                    }
                }
            }
        }

        return (true, needUpdateCaptures);
    }

    /// <summary>
    /// Holder for the three values read by property name from protocol answers in GetFrameCounterLn
    /// and DlmsMethod; its default instance carries the failure text used when an answer cannot be
    /// read.
    /// </summary>
    private record Result<T>(bool CheckResult, string Description, T ResultValue);
    private record Result(bool CheckResult, string Description, byte[][] ResultValue);
}
