/*
 * Listens on a Gurux network media for DLMS push data notifications from meters. It turns each
 * received buffer into notification text, device measurements and device states, then answers with
 * a confirmation frame. Each buffer is classed as wrapper or HDLC by its first bytes and decoded
 * to XML. The XML is walked into named values whose names come from the capture-object array
 * inside the pushed structure, and values are routed by logical name. A shared activity map,
 * written under one lock, records the last traffic per client so that a one-second timer on TCP
 * can disconnect idle clients.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Collections.Generic;
using System.Text;
using System.Net.Sockets;
using System.Threading.Tasks;
using Gurux.Common;
using Gurux.DLMS;
using Gurux.DLMS.Enums;
using Gurux.DLMS.ManufacturerSettings;
using Gurux.DLMS.Objects;
using Gurux.Net;
using System.Linq;
using Gurux.DLMS.Secure;
using System.Xml;
using Oblatia.AdminTools.Plugins.PushListener.Models;
using AdminTools;
using Oblatia.AdminTools.Core.Abstractions;
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Model;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using System.Collections.Concurrent;
using Oblatia.AdminTools.DataModel.Notifications;
using Microsoft.Extensions.Logging;
using Oblatia.AdminTools.Plugins.PushListener.Converters;
using Oblatia.AdminTools.Plugins.PushListener.Parsers;
using Oblatia.AdminTools.Plugins.PushListener.Helpers;
using Oblatia.AdminTools.Plugins.PushListener.Shared;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Cloud.Primitives.Common.Enums;

namespace Oblatia.AdminTools.Plugins.PushListener.Models
{
  /// <summary>
  /// One instance owns two secure clients, one for each framing, and subscribes to all media events
  /// in its constructor; OnReceived reloads the device lookup itself, so InitDevices does not have
  /// to run first.
  /// </summary>
  class GXPushListener : IDisposable
  {
    public Microsoft.Extensions.Logging.ILogger Logger { get; }

    /// <summary>
    /// Answers the secure clients' key requests. KeyType is a flag set, so a request for both keys
    /// fills both, each loaded as a hex string from the key-value store and converted to bytes; a
    /// key that is not flagged is left unchanged.
    /// </summary>
    void OnGetKeys(object sender, GXCryptoKeyParameter args)
    {
      if ((args.KeyType & CryptoKeyType.Authentication) != 0)
      {
        args.AuthenticationKey = GXCommon.HexToBytes(Main.KeyValueStore.Load("authenticationKeySettingsModel"));
      }
      if ((args.KeyType & CryptoKeyType.BlockCipher) != 0)
      {
        args.BlockCipherKey = GXCommon.HexToBytes(Main.KeyValueStore.Load("blockCipherKeySettingsModel"));
      }
    }

    /// <summary>
    /// Both clients start with null block cipher and authentication keys, so their key material
    /// comes from the OnKeys handler, OnGetKeys.
    /// </summary>
    public GXPushListener(GXNet media, int port, InterfaceType interfaceType, Oblatia.AdminTools.PluginSDK.Abstractions.IShell shell, Runtime runtime)
    {
      _runtime = runtime;
      _media = media;
      // hdlcClient uses the caller's interfaceType and decodes every buffer that DetectInterface
      // does not classify as wrapper.
      hdlcClient = new GXDLMSSecureClient(true, 0, 0, Authentication.High, null, interfaceType);
      wrapperClient = new GXDLMSSecureClient(true, 0, 0, Authentication.High, null, InterfaceType.WRAPPER);
      hdlcClient.Ciphering.BlockCipherKey = null;
      hdlcClient.Ciphering.AuthenticationKey = null;
      hdlcClient.OnKeys += OnGetKeys;
      wrapperClient.Ciphering.BlockCipherKey = null;
      wrapperClient.Ciphering.AuthenticationKey = null;
      wrapperClient.OnKeys += OnGetKeys;
      _media.Trace = TraceLevel.Verbose;
      _media.OnReceived += OnReceived;
      _media.OnClientConnected += OnClientConnected;
      _media.OnClientDisconnected += OnClientDisconnected;
      _media.OnError += OnError;
      _core = shell.Core;
      mapData = FillMapData();
      // Idle disconnection is set up only for TCP. The timer first fires after one second and then
      // every second, running CheckTimeouts on a thread-pool thread.
      if (_media.Protocol == NetworkType.Tcp)
      {
        _timeoutTimer = new System.Threading.Timer(
            callback: _ => CheckTimeouts(),
            state: null,
            dueTime: 1000,
            period: 1000);
      }
    }

    /// <summary>
    /// Rebuilds the serial-number lookup from the core's device list. If the list call fails, the
    /// previous map stays in place. Devices with an empty serial are skipped, serials compare
    /// case-insensitively, and when two devices share a serial the later one wins. The new
    /// dictionary replaces _devices in a single assignment, so a concurrent lookup sees either the
    /// whole old map or the whole new one.
    /// </summary>
    public async Task InitDevices()
    {
      var res = await _core.List<AtNetDevice>();
      if (!res.Success)
      {
        return;
      }
      var devicesList = res.Result;
      var newMap = new Dictionary<string, AtNetDevice>(StringComparer.OrdinalIgnoreCase);
      foreach (var d in devicesList.Where(x => !string.IsNullOrEmpty(x.SerialNumber)))
      {
        newMap[d.SerialNumber] = d;
      }

      _devices = new ConcurrentDictionary<string, AtNetDevice>(newMap);
    }

    void OnError(object sender, Exception ex)
    {

    }

    /// <summary>
    /// Forgets the client's activity time. Only a client that was being tracked is logged, so a
    /// repeated disconnect logs nothing.
    /// </summary>
    void OnClientDisconnected(object sender, ConnectionEventArgs e)
    {
      if (string.IsNullOrEmpty(e.Info)) return;
      lock (_syncLock)
      {
        if (_activityMap.TryRemove(e.Info, out _))
        {
          Main.Logger.LogDebug(string.Format(Localizer.GetString("ClientDisconnected"), e.Info));
        }
      }
    }

    /// <summary>
    /// Starts the idle clock for a client keyed by its connection info; a reconnect with the same
    /// info just resets the time.
    /// </summary>
    void OnClientConnected(object sender, ConnectionEventArgs e)
    {
      if (string.IsNullOrEmpty(e.Info)) return;
      lock (_syncLock)
      {
        _activityMap[e.Info] = DateTime.Now;
        Main.Logger.LogDebug(string.Format(Localizer.GetString("ClientConnected"), e.Info));
      }
    }

    /// <summary>
    /// Writes a decoded value tree to the console, two spaces per nesting level. Lists open and
    /// close with braces and recurse one level deeper, byte arrays print as hex, and anything else
    /// goes through Convert.ToString. For example, a list holding 1 and a list holding 2 prints {,
    /// 1 at two spaces, { at two, 2 at four, } at two, then }.
    /// </summary>
    static void PrintData(object value, int offset)
    {
      StringBuilder indentation = new StringBuilder();
      indentation.Append(' ', 2 * offset);
      if (value is List<object>)
      {
        Console.WriteLine(indentation.ToString() + "{");
        ++offset;
        foreach (object it in (List<object>)value)
        {
          PrintData(it, offset);
        }
        Console.WriteLine(indentation.ToString() + "}");
      }
      else if (value is byte[])
      {
        Console.WriteLine(indentation.ToString() + GXCommon.ToHex((byte[])value, true));
      }
      else
      {
        Console.WriteLine(indentation.ToString() + Convert.ToString(value));
      }
    }

    public void Dispose()
    {

    }


    /// <summary>
    /// Disconnects each tracked client whose last activity is older than the media's WaitTime in
    /// milliseconds; with a WaitTime of 30000, a client last seen 31.2 s ago is logged with 31.2
    /// and disconnected. The entry is not removed here; of these methods, only OnClientDisconnected
    /// removes entries. A failed disconnect is logged and the loop moves on.
    /// </summary>
    private void CheckTimeouts()
    {
      lock (_syncLock)
      {
        var now = DateTime.Now;

        // Keys are copied to an array so the map can change during the loop; a key that is gone by
        // the time it is read is skipped.
        foreach (var key in _activityMap.Keys.ToArray())
        {
          if (!_activityMap.TryGetValue(key, out var last))
          {
            continue;
          }

          var deltaMs = (now - last).TotalMilliseconds;
          if (deltaMs > _media.WaitTime)
          {
            Main.Logger.LogDebug(
                string.Format(Localizer.GetString("DisconnectingInactive"), key, $"{deltaMs / 1000:F1}"));
            try
            {
              _media.DisconnectClient(key);
            }
            catch (Exception ex)
            {
              Main.Logger.LogError(
                  string.Format(Localizer.GetString("ErrorDisconnecting"), key, ex.Message));
            }
          }
        }
      }
    }

    /// <summary>
    /// Flag values, where Both equals Meter | Client.
    /// </summary>
    [Flags]
    enum Follow
    {
      None = 0,
      Meter = 1,
      Client = 2,
      Both = 3,
    }
    private bool trace = true;
    private GXByteBuffer reply = new GXByteBuffer();
    private GXReplyData notify = new GXReplyData();
    private readonly GXDLMSSecureClient hdlcClient;
    private readonly GXDLMSSecureClient wrapperClient;
    private Runtime _runtime;
    /// <summary>
    /// Holds the Gurux reply buffer for a sender only while one OnReceived call decodes its frames;
    /// the finally block clears and removes it.
    /// </summary>
    private readonly Dictionary<string, GXReplyData> _pendingReplies = new Dictionary<string, GXReplyData>();
    /// <summary>
    /// Last receive or connect time per client connection info, read by CheckTimeouts.
    /// </summary>
    private readonly ConcurrentDictionary<string, DateTime> _activityMap = new ConcurrentDictionary<string, DateTime>();
    private List<MapData> mapData;
    private System.Threading.Timer _timeoutTimer;
    private GXDLMSPushSetup push = new GXDLMSPushSetup();
    /// <summary>
    /// Maps an OBIS logical name and attribute index to a state symbol. OnReceived takes the first
    /// entry for a name, so for names listed with both attributes 2 and 3, the attribute 2 symbol
    /// is the one found.
    /// </summary>
    private List<PushEventData> PushEvents = new List<PushEventData>()
    {
        new PushEventData(OC_SerialNumber, "2", "ST_SERIAL_NUMBER"),
        new PushEventData("0.0.96.1.1.255", "2", "ST_DEVICE_TYPE"),
        new PushEventData(OC_ActiveEnergyImport, "2", "PHT_WAI_T0"),
        new PushEventData(OC_ActiveEnergyImport, "3", "ST_WAI_SCALER_UNIT"),
        new PushEventData(OC_ActiveEnergyExport, "2", "PHT_WAE_T0"),
        new PushEventData(OC_ActiveEnergyExport, "3", "ST_WAE_SCALER_UNIT"),
        new PushEventData(OC_ReactiveEnergyImport, "2", "PHT_WRI_T0"),
        new PushEventData(OC_ReactiveEnergyImport, "3", "ST_WRI_SCALER_UNIT"),
        new PushEventData(OC_ReactiveEnergyExport, "2", "PHT_WRE_T0"),
        new PushEventData(OC_ReactiveEnergyExport, "3", "ST_WRE_SCALER_UNIT"),
        new PushEventData(OC_AlarmReg, "2", "ST_ALARM_REGISTER"),
        new PushEventData(OC_LastStartVoltageInterruptDate, "2", "ST_START_DT_LAST_ENERGY_ENTERRUPT_LASTING_MORE_10_HOURS"),
        new PushEventData(OC_LastEndVoltageInterruptDate, "2", "ST_END_DT_LAST_ENERGY_ENTERRUPT_LASTING_MORE_10_HOURS"),
        new PushEventData(OC_LastDurationVoltageInterruptDate, "2", "ST_DURATION_LAST_ENERGY_ENTERRUPT_LASTING_MORE_10_HOURS"),
        new PushEventData(OC_LastLogEntryDetails, "2", "ST_LAST_LOG_ENTRY_DETAILS")
    };
    /// <summary>
    /// Logical names in the dotted decimal form that GetLogName produces, matched against each
    /// parsed value's LogName.
    /// </summary>
    private const string OC_DeviceLogicalName = "0.0.42.0.0.255";
    private const string OC_SerialNumber = "0.0.96.1.0.255";
    private const string OC_AlarmReg = "0.0.97.98.0.255";
    private const string OC_AlarmReason1 = "0.0.96.5.134.255";
    private const string OC_AlarmReason2 = "0.1.96.5.134.255";
    private const string OC_AlarmReason3 = "0.2.96.5.134.255";
    private const string OC_InitiativeFilterStatus = "0.0.97.98.10.255";
    private const string OC_LastStartVoltageInterruptDate = "0.0.96.50.26.255";
    private const string OC_LastEndVoltageInterruptDate = "0.0.96.50.31.255";
    private const string OC_LastDurationVoltageInterruptDate = "0.0.96.50.27.255";
    private const string OC_LastLogEntryDetails = "0.0.96.5.135.255";
    private const string OC_ActiveEnergyImport = "1.0.1.8.0.255";
    private const string OC_ActiveEnergyExport = "1.0.2.8.0.255";
    private const string OC_ReactiveEnergyImport = "1.0.3.8.0.255";
    private const string OC_ReactiveEnergyExport = "1.0.4.8.0.255";
    /// <summary>
    /// _syncLock guards _activityMap updates across media events and the timer; _clientLock
    /// serializes GetData calls on the secure clients shared by all senders.
    /// </summary>
    private readonly object _syncLock = new object();
    private readonly object _clientLock = new object();
    private GXNet _media;
    /// <summary>
    /// LogName prefix that marks a value as a measurement, both for ProcessMeausrmentPush and for
    /// injection.
    /// </summary>
    const string MeasureTag = "1.";
    /// <summary>
    /// Unit text for the second element of the scaler-unit structure, keyed by its hex text as it
    /// appears in the XML; any other unit prints the number alone.
    /// </summary>
    private Dictionary<string, string> measUnits = new Dictionary<string, string>()
    {
        {"1E", Localizer.GetString("Wh")},
        {"20", Localizer.GetString("VARh")}
    };
    private IAdminToolsCore _core;
    private ConcurrentDictionary<string, AtNetDevice> _devices = new ConcurrentDictionary<string, AtNetDevice>(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Handles one received buffer end to end: detect the framing, decode to XML, parse named
    /// values, build the notification text, inject measurements and states into the matched device,
    /// then send a confirmation. A buffer with an empty SenderInfo is ignored entirely and gets no
    /// reply. Parse failures are caught and logged, but the confirmation is still sent, with invoke
    /// id 0 if none was parsed.
    /// </summary>
    private async void OnReceived(object sender, ReceiveEventArgs e)
    {
      if (!string.IsNullOrEmpty(e.SenderInfo))
      {
        ushort sa = 0;
        ushort ta = 0;
        var data = (byte[])e.Data;
        var ifaceType = DetectInterface(data);
        if (ifaceType == InterfaceType.WRAPPER)
        {
          // Wrapper header: bytes 0-1 are the version checked by DetectInterface, bytes 2-3 the
          // source port and bytes 4-5 the destination port, big-endian. DetectInterface requires
          // at least 8 bytes, so these reads stay in range. For HDLC, sa and ta stay 0 until
          // ParseXMLData fills them.
          sa = (ushort)((data[2] << 8) | data[3]);
          ta = (ushort)((data[4] << 8) | data[5]);
        }
        var strVal = GXCommon.ToHex((byte[])e.Data, true);
        var client = (ifaceType == InterfaceType.WRAPPER) ? wrapperClient : hdlcClient;

        string xmlData = string.Empty;
        GXReplyData notifyVar = null;
        // Defaults used when parsing fails or finds nothing: no values, the receive time as the
        // date, no error and invoke id 0.
        List<PushMessageData> DataValues = new List<PushMessageData>();
        DateTimeOffset Date = DateTimeOffset.Now;
        string Error = string.Empty;
        uint InvokeId = 0;

        // Any traffic from a sender, known or not, refreshes its activity time, so CheckTimeouts
        // does not drop a client that is still sending; the two branches differ only in the log
        // message.
        lock (_syncLock)
        {
          if (_activityMap.ContainsKey(e.SenderInfo))
          {
            _activityMap[e.SenderInfo] = DateTime.Now;
            Main.Logger.LogInfo(string.Format(Localizer.GetString("DataReceivedFrom"), e.SenderInfo));
          }
          else
          {
            _activityMap[e.SenderInfo] = DateTime.Now;
            Main.Logger.LogInfo(string.Format(Localizer.GetString("ReceivedDataFromUnknownClient"), e.SenderInfo));
          }
        }

        try
        {
          Main.Logger.LogInfo("<- " + GXCommon.ToHex((byte[])e.Data, true));

          // An already registered reply buffer for this sender is reused; otherwise a new one is
          // created and registered.
          if (!_pendingReplies.TryGetValue(e.SenderInfo, out notifyVar))
          {
            notifyVar = new GXReplyData();
            _pendingReplies[e.SenderInfo] = notifyVar;
          }

          if (ifaceType == InterfaceType.HDLC)
          {
            // The buffer may hold several HDLC frames. Each frame of at least 50 bytes is passed
            // through the Gurux client under _clientLock, because GetData keeps state in a client
            // shared by all senders. The XML conversion below still works on the whole buffer.
            var frames = SplitFramesHelper.SplitHdlcFrames(data);
            foreach (var dataFrame in frames)
            {
              if (dataFrame.Length >= 50)
              {
                var bb = new GXByteBuffer();
                bb.Set(dataFrame);
                lock (_clientLock)
                {
                  client.GetData(bb, notifyVar);
                }
              }
            }

            xmlData = new XmlConverter().Convert(data, ifaceType);
          }
          else if (ifaceType == InterfaceType.WRAPPER)
          {
            // Each wrapper frame is converted on its own, and only frames whose XML contains
            // DataNotification are kept. These are joined under one Root element so the result is
            // a single XML document; if no frame qualifies, xmlData stays empty and nothing is
            // parsed.
            var frames = SplitFramesHelper.SplitWrapperFrames(data);
            var converter = new XmlConverter();
            var dnBuilder = new StringBuilder();

            foreach (var dataFrame in frames)
            {
              string frameXml = converter.Convert(dataFrame, ifaceType);

              if (!string.IsNullOrEmpty(frameXml) && frameXml.Contains("DataNotification"))
              {
                dnBuilder.Append(frameXml);
              }
            }

            if (dnBuilder.Length > 0)
            {
              xmlData = $"<Root>{dnBuilder}</Root>";
            }
            else
            {
              xmlData = string.Empty;
            }
          }
          _runtime.LogInfo(xmlData);

          if (!string.IsNullOrEmpty(xmlData))
          {
            // ParseXMLData changes sa and ta only for HDLC, so the wrapper ports read above pass
            // through unchanged.
            ParseXMLData(xmlData, out DataValues, ifaceType, out Date, out Error, out InvokeId, ref sa, ref ta);
          }
        }
        catch (Exception ex)
        {
          _runtime.LogInfo(ex.ToString());
        }
        finally
        {
          // The per-sender reply buffer is cleared and removed whether decoding succeeded or not,
          // so the next buffer from that sender starts fresh.
          if (notifyVar != null)
          {
            notifyVar.Clear();
          }
          if (_pendingReplies.ContainsKey(e.SenderInfo))
          {
            _pendingReplies.Remove(e.SenderInfo);
          }
        }

        string deviceName = string.Empty;
        string deviceSn = string.Empty;
        string alarmRegRaw = string.Empty;
        string logMsg = string.Empty;

        string alarmRegRaw1 = string.Empty;
        string alarmRegRaw2 = string.Empty;
        string alarmRegRaw3 = string.Empty;
        string filterRaw = string.Empty;

        // MinValue and null mark a field as absent; the blocks below add text or states only for
        // fields that were found.
        DateTimeOffset lastStart = DateTimeOffset.MinValue;
        DateTimeOffset lastEnd = DateTimeOffset.MinValue;
        uint? lastDuration = null;

        List<MeasureNotificationData> mnDatas = new List<MeasureNotificationData>();
        StringBuilder sbNots = new StringBuilder();

        foreach (var p in DataValues)
        {
          // Non-structure entries without a Value attribute are skipped. Structures always have a
          // null Value and are kept.
          if (p.Value != null || p.CurrentType == PushMessageType.StructVal)
          {
            var lname = p.LogName;

            switch (lname)
            {
              // Both identity strings go through GetHexStringVal, which keeps only bytes 48 to 90;
              // for example, 313261 becomes 12 because 0x61 is dropped.
              case OC_DeviceLogicalName:
                deviceName = GetHexStringVal(p.Value);
                break;

              case OC_SerialNumber:
                var sn = GetHexStringVal(p.Value);
                deviceSn = sn;
                break;

              case OC_AlarmReg:
                alarmRegRaw = p.Value;
                break;

              case OC_AlarmReason1:
                alarmRegRaw1 = p.Value;
                break;

              case OC_AlarmReason2:
                alarmRegRaw2 = p.Value;
                break;

              case OC_AlarmReason3:
                alarmRegRaw3 = p.Value;
                break;

              case OC_InitiativeFilterStatus:
                filterRaw = p.Value;
                break;

              case OC_LastStartVoltageInterruptDate:
                lastStart = getPushDateTime(p.Value);
                break;

              case OC_LastEndVoltageInterruptDate:
                lastEnd = getPushDateTime(p.Value);
                break;

              // The duration is hex text; a value that does not parse leaves lastDuration null, so
              // no duration text or state is produced.
              case OC_LastDurationVoltageInterruptDate:
                if (!uint.TryParse(p.Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var du))
                {
                  break;
                }
                lastDuration = du;
                break;

              case OC_LastLogEntryDetails:
                // The log entry structure needs at least two elements. The first is an octet
                // string turned into a dotted journal name by GetLogName; the second is the event
                // code looked up within that journal.
                if (p.Structure?.Count >= 2)
                {
                  var xId = p.Structure[0].Value;
                  var logName = GetLogName(xId);
                  var logDisplayName = EventJournalConverter.GetJournalName(logName);

                  var evtCode = p.Structure[1].Value;
                  var evtDesc = EventJournalConverter.GetEventDescription(logName, evtCode);

                  logMsg = $"{Localizer.GetString("PUSH_OBJECTS_LastLogEntryDetails")}: {logDisplayName} - {evtDesc}";
                }
                break;

              // Every other name, including all measurement names, goes to ProcessMeausrmentPush,
              // which may add a scaled energy line.
              default:
                ProcessMeausrmentPush(p, mnDatas, sbNots);
                break;
            }
          }
        }

        // Each of the three reason values is hex text. Only values 1, 2 and 3 produce a line; any
        // other value, or text that does not parse, adds nothing.
        string[] encodedFlags = { alarmRegRaw1, alarmRegRaw2, alarmRegRaw3 };
        foreach (var hexVal in encodedFlags)
        {
          if (!string.IsNullOrEmpty(hexVal) && int.TryParse(hexVal, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int val))
          {
            string reason = GetAlarmReasonString(val);
            if (!string.IsNullOrEmpty(reason))
            {
              AddToNotification(sbNots, reason);
            }
          }
        }

        // When the filter parses, the alarm register is masked with it, so only bits set in both
        // are reported; for example, register 13 with filter 03 gives 03, listing the names for
        // bits 0 and 1. Without a usable filter, all set bits are listed.
        if (!string.IsNullOrEmpty(alarmRegRaw) && int.TryParse(alarmRegRaw, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int regVal))
        {
          if (!string.IsNullOrEmpty(filterRaw) && uint.TryParse(filterRaw, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint filterVal))
          {
            var filtered = (uint)regVal & filterVal;
            var stateStr = GetStateString((int)filtered);
            if (!string.IsNullOrEmpty(stateStr))
            {
              AddToNotification(sbNots, stateStr);
            }
          }
          else
          {
            var stateStr = GetStateString(regVal);
            if (!string.IsNullOrEmpty(stateStr))
            {
              AddToNotification(sbNots, stateStr);
            }
          }
        }

        // The filter is also shown as a binary string without leading zeros, so filter 0A appears
        // as 1010.
        if (!string.IsNullOrEmpty(filterRaw) && uint.TryParse(filterRaw, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint filterValStr))
        {
          var bins = Convert.ToString((long)filterValStr, 2);
          AddToNotification(sbNots, $"{Localizer.GetString("AT_LIB_NODE_INITIATIVE_OUTPUT_FILTER")}: {bins}");
        }

        if (lastStart != DateTimeOffset.MinValue)
        {
          AddToNotification(sbNots, $"{Localizer.GetString("AT_LAST_INTERRUPT_VOLTAGE_MORE_10HOURS_START_DATE_CAPTION")}: {lastStart}");
        }

        if (lastEnd != DateTimeOffset.MinValue)
        {
          AddToNotification(sbNots, $"{Localizer.GetString("AT_LAST_INTERRUPT_VOLTAGE_MORE_10HOURS_END_DATE_CAPTION")}: {lastEnd}");
        }

        if (lastDuration.HasValue)
        {
          AddToNotification(sbNots, $"{Localizer.GetString("PUSH_OBJECTS_EnergyEnterruptDuration")}: {lastDuration.Value}");
        }

        if (!string.IsNullOrEmpty(logMsg))
        {
          AddToNotification(sbNots, logMsg);
        }

        // Device work happens only when a serial was found or there is text. The device list is
        // reloaded from the core first, so devices added since the last call can be found. An
        // empty serial matches nothing, because InitDevices skips empty serials.
        if (!string.IsNullOrEmpty(deviceSn) || sbNots.Length > 0)
        {
          await InitDevices();

          // targetDevice stays null when the serial is unknown; the notification is still
          // attempted with a null device id, and injection is skipped.
          _devices.TryGetValue(deviceSn, out var targetDevice);
          try
          {
            SendNotification(deviceName, deviceSn, sbNots.ToString(), targetDevice?.Id.ToString());
          }
          catch (Exception ex)
          {
            Main.Logger.LogInfo(ex.Message);
          }
          if (targetDevice != null)
          {
            // Each measurement name that has a tariff map entry is injected as one value under a
            // DT_CURRENT descriptor, tagged with the map's tag pair and timestamped with the push
            // date. Only Int64 and UInt32 hex values are injected. A value that does not parse, or
            // any other type such as the scaler structure, skips to the next entry. The injected
            // number is the raw register value; the scaler is applied only in the notification
            // text.
            foreach (var pmd in DataValues)
            {
              if (pmd.LogName.StartsWith(MeasureTag))
              {
                var mapped = mapData.FirstOrDefault(p => p.LogName == pmd.LogName);
                if (mapped != null)
                {
                  var tags = new Dictionary<string, string> { [mapped.tag1] = mapped.tag2 };
                  var desc = new MeasurementDescriptor("DT_CURRENT", mapped.physType, tags);

                  var seq = new TimestampSequence<Measurement>();
                  double rawVal = 0;
                  if (pmd.CurrentType == PushMessageType.Int64Val)
                  {
                    if (!long.TryParse(pmd.Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var l))
                    {
                      continue;
                    }
                    rawVal = l;
                  }
                  else if (pmd.CurrentType == PushMessageType.UInt32Val)
                  {
                    if (!uint.TryParse(pmd.Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var u))
                    {
                      continue;
                    }
                    rawVal = u;
                  }
                  else
                  {
                    continue;
                  }

                  seq.Add(new TimestampData<Measurement>(Date, new Measurement(rawVal, MeasurementStatus.Valid)));
                  targetDevice.Inject(desc, seq);
                }
              }
            }

            // States are injected only when the device's logical name was also pushed and
            // PushEvents has a symbol for the name. The alarm state lists all set bits, unmasked,
            // while the notification text uses the filter.
            if (!string.IsNullOrEmpty(alarmRegRaw))
            {
              var key = PushEvents.FirstOrDefault(p => p.ObisCode == OC_AlarmReg)?.Symbol;
              if (key != null && !string.IsNullOrEmpty(deviceName) && int.TryParse(alarmRegRaw, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int st))
              {
                targetDevice.Inject(new StateDescriptor { StateSymbol = key }, GetStateString(st));
              }
            }

            if (lastStart != DateTimeOffset.MinValue)
            {
              var key = PushEvents.FirstOrDefault(p => p.ObisCode == OC_LastStartVoltageInterruptDate)?.Symbol;
              if (key != null && !string.IsNullOrEmpty(deviceName))
              {
                targetDevice.Inject(new StateDescriptor { StateSymbol = key }, lastStart.ToString());
              }
            }

            if (lastEnd != DateTimeOffset.MinValue)
            {
              var key = PushEvents.FirstOrDefault(p => p.ObisCode == OC_LastEndVoltageInterruptDate)?.Symbol;
              if (key != null && !string.IsNullOrEmpty(deviceName))
              {
                targetDevice.Inject(new StateDescriptor { StateSymbol = key }, lastEnd.ToString());
              }
            }

            if (lastDuration.HasValue)
            {
              var key = PushEvents.FirstOrDefault(p => p.ObisCode == OC_LastDurationVoltageInterruptDate)?.Symbol;
              if (key != null && !string.IsNullOrEmpty(deviceName))
              {
                targetDevice.Inject(new StateDescriptor { StateSymbol = key }, lastDuration.Value.ToString());
              }
            }
          }
        }

        if (!string.IsNullOrEmpty(Error))
        {
          Main.Logger.LogInfo(Error);
        }

        // A confirmation is always built and sent for a buffer with a SenderInfo, echoing the
        // parsed invoke id and stamped with the current local time.
        var ackApdu = ConfirmBuilder.confirmBuilder.BuildDataNotificationConfirmApdu(InvokeId, new GXDateTime(DateTime.Now, TimeZoneInfo.Local));

        if (ifaceType == InterfaceType.WRAPPER)
        {
          // sa and ta are passed in the reverse of the order in which they were read, with the
          // meter's destination port first.
          var ackFrame = ConfirmBuilder.confirmBuilder.BuildWrapperFrame(ackApdu, ta, sa);
          _runtime.LogInfo(BitConverter.ToString(ackFrame).Replace("-", " ") ?? "");
          _media.Send(ackFrame, e.SenderInfo);
        }

        // DetectInterface returns only these two types, so each handled buffer gets exactly one
        // reply frame. The HDLC addresses are those ParseXMLData read, or 0 if it failed before
        // reaching them.
        if (ifaceType == InterfaceType.HDLC)
        {
          var ackFrame = ConfirmBuilder.confirmBuilder.BuildHdlcFrame(ackApdu, sa, ta, 0x13);
          _runtime.LogInfo(BitConverter.ToString(ackFrame).Replace("-", " ") ?? "");
          _media.Send(ackFrame, e.SenderInfo);
        }
      }
    }

    /// <summary>
    /// Turns measurement values into notification lines in two steps. An Int64 value is stored in
    /// mnDatas under its name, and a later structure with the same name supplies the scaler and
    /// unit. The scaler is signed hex, so value 1234 with scaler FD (-3) and unit 1E gives 1.234
    /// followed by the localized Wh text. A structure with no earlier Int64 of the same name adds
    /// nothing, and neither does a name with no resource in GetResource.
    /// </summary>
    private void ProcessMeausrmentPush(PushMessageData pmd, List<MeasureNotificationData> mnDatas, StringBuilder sbNots)
    {
      if (pmd.LogName != null && pmd.LogName.StartsWith(MeasureTag, StringComparison.Ordinal))
      {
        if (pmd.CurrentType == PushMessageType.Int64Val)
        {
          if (long.TryParse(pmd.Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var val))
          {
            mnDatas.Add(new MeasureNotificationData
            {
              LogName = pmd.LogName,
              Int64Value = val
            });
          }
        }
        else if (pmd.CurrentType == PushMessageType.StructVal)
        {
          var found = mnDatas.FirstOrDefault(p => p.LogName == pmd.LogName);
          if (found != null)
          {
            if (pmd.Structure?.Count > 1 && sbyte.TryParse(pmd.Structure[0].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var pw))
            {
              var valFinal = found.Int64Value * Math.Pow(10, pw);
              var str = measUnits.TryGetValue(pmd.Structure[1].Value ?? string.Empty, out var unit)
                  ? $"{valFinal} {unit}"
                  : $"{valFinal}";

              var res = GetResource(pmd.LogName);
              if (res != null)
              {
                AddToNotification(sbNots, Localizer.GetString(res) + ": " + str);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Wraps GetDateTimeOffset so that null input and any decoding exception both become MinValue,
    /// which OnReceived treats as absent.
    /// </summary>
    private DateTimeOffset getPushDateTime(string value)
    {
      try
      {
        var dt = GetDateTimeOffset(value);
        return dt ?? DateTimeOffset.MinValue;
      }
      catch (Exception)
      {
        return DateTimeOffset.MinValue;
      }
    }

    /// <summary>
    /// Joins lines with a newline and adds none before the first, so the body never starts with a
    /// separator.
    /// </summary>
    private void AddToNotification(StringBuilder body, string txt)
    {
      if (body.Length > 0)
      {
        body.Append('\n');
      }
      body.Append(txt);
    }

    /// <summary>
    /// Returns the localizer key for the four energy total names, used as the caption of a scaled
    /// line; any other name returns null.
    /// </summary>
    private string GetResource(string obisCode)
    {
      switch (obisCode)
      {
        case OC_ActiveEnergyImport:
          return "PHT_WAI_T0";
        case OC_ActiveEnergyExport:
          return "PHT_WAE_T0";
        case OC_ReactiveEnergyImport:
          return "PHT_WRI_T0";
        case OC_ReactiveEnergyExport:
          return "PHT_WRE_T0";
      }

      return null;
    }

    /// <summary>
    /// Sends one important device notification, with the name and serial in the title and the
    /// collected lines as the body. A blank body sends nothing, so a push that has a serial but no
    /// text lines produces no notification. Failures in building or pushing are logged, not
    /// rethrown.
    /// </summary>
    private async void SendNotification(string Name, string Serial, string body, string deviceId)
    {
      if (string.IsNullOrWhiteSpace(body))
      {
        return;
      }

      try
      {
        var content = new NotificationContentBuilder()
            .ConfigureTitle(o => o.TextKey = $"Push-сообщение от {Name} : {Serial}")
            .ConfigureBody(o => o.Content = new NotificationTextContentElement { TextKey = body })
            .Build();

        await Main.PushImportantNotification(
            "NT_MESSAGE",
            content,
            DefaultNotificationSourceTypeId.Device,
            deviceId);
      }
      catch (Exception ex)
      {
        Main.Logger.LogInfo(ex.Message);
      }
    }

    /// <summary>
    /// Decodes a hex DLMS date-time through Gurux into a DateTimeOffset with whole seconds and the
    /// decoded offset; null input gives null. Malformed text can throw, and both callers guard the
    /// call.
    /// </summary>
    private DateTimeOffset? GetDateTimeOffset(string dtstr)
    {
      if (dtstr != null)
      {
        var xDate = (GXDateTime)GXDLMSClient.ChangeType(GXCommon.HexToBytes(dtstr), DataType.DateTime);
        if (xDate != null)
        {
          return new DateTimeOffset(xDate.Value.Year, xDate.Value.Month, xDate.Value.Day, xDate.Value.Hour, xDate.Value.Minute, xDate.Value.Second, xDate.Value.Offset);
        }
      }
      return null;
    }

    /// <summary>
    /// Walks the XML of one data notification into named values. The first Structure child of the
    /// first DataValue holds the pushed content: an Array of capture-object structures supplies the
    /// names, and every other child element becomes one PushMessageData. Any exception ends
    /// parsing, and its message is returned in Error along with whatever was collected so far.
    /// </summary>
    private void ParseXMLData(string XmlData, out List<PushMessageData> pushMessageDatas, InterfaceType interfaceType, out DateTimeOffset dto, out string Error, out uint invokeId, ref ushort sourceAddress, ref ushort targetAddress)
    {
      List<string> names = new List<string>();
      pushMessageDatas = new List<PushMessageData>();
      dto = DateTimeOffset.Now;
      Error = String.Empty;
      invokeId = 0;

      try
      {
        if (string.IsNullOrEmpty(XmlData))
        {
          Error = "PUSH: " + string.Format(Localizer.GetString("NoData"));
          return;
        }

        var doc = new XmlDocument();
        doc.LoadXml(XmlData);

        if (interfaceType == InterfaceType.HDLC)
        {
          var sAddress = doc.SelectSingleNode("//SourceAddress");
          var tAddress = doc.SelectSingleNode("//TargetAddress");
          // The HDLC addresses are decimal text in Value attributes; if either node is missing,
          // the call throws and nothing after this point is parsed.
          sourceAddress = ushort.Parse(sAddress.Attributes["Value"].Value);
          targetAddress = ushort.Parse(tAddress.Attributes["Value"].Value);
        }

        // The invoke id is hex text; if the node is absent, invokeId stays 0.
        var headerNode = doc.SelectSingleNode("//LongInvokeIdAndPriority");
        if (headerNode?.Attributes?["Value"] != null)
        {
          invokeId = uint.Parse(headerNode.Attributes["Value"].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        }

        // Every DateTime element is tried, and the last one that decodes wins. A failure stops the
        // loop silently, keeping the last good date or the receive time.
        try
        {
          foreach (XmlElement dateElem in doc.GetElementsByTagName("DateTime"))
          {
            var xDate = GetDateTimeOffset(dateElem.Attributes.GetNamedItem("Value")?.Value);
            if (xDate.HasValue)
            {
              dto = xDate.Value;
            }
          }
        }
        catch { }

        XmlElement structureNode = null;
        var dataValElements = doc.GetElementsByTagName("DataValue");
        if (dataValElements.Count > 0)
        {
          foreach (XmlNode n in dataValElements[0].ChildNodes)
          {
            if (n is XmlElement el && el.Name == "Structure")
            {
              structureNode = el;
              break;
            }
          }
        }

        // Without this structure there is nothing to name or read, so Error is set and an empty
        // list is returned.
        if (structureNode == null)
        {
          Error = "Structure not found";
          return;
        }

        int idx = 0;
        bool arrayNode = false;

        // Children are cast to XmlElement, so a non-element child such as a comment throws and
        // ends parsing through the outer catch.
        foreach (XmlElement elem in structureNode.ChildNodes)
        {
          if (elem.Name == "Array")
          {
            // Only the OctetString children of each capture structure are read, each converted to
            // a dotted name; for example, 0000600100FF becomes 0.0.96.1.0.255.
            foreach (XmlElement item in elem.ChildNodes)
            {
              if (item.Name != "Structure")
              {
                continue;
              }

              foreach (XmlElement sub in item.ChildNodes)
              {
                if (sub.Name != "OctetString")
                {
                  continue;
                }

                var objId = sub.Attributes["Value"]?.Value;
                if (objId != null)
                {
                  names.Add(GetLogName(objId));
                }
              }
            }
            arrayNode = true;
          }
          else
          {
            if (arrayNode)
            {
              if (elem.Name == "Enum")
                arrayNode = false;
            }
            arrayNode = false;

            // idx advances only for non-array children, and the n-th value takes names[n + 1];
            // with names A, B and C, the values are keyed B, C, then unknown_3.
            int xIdx = idx + 1;
            string key = (xIdx < names.Count) ? names[xIdx] : $"unknown_{xIdx}";

            if (elem.Name == "Structure")
            {
              // A nested structure keeps each child's element name and Value text, empty when the
              // attribute is missing, and the entry's own Value is null.
              var structs = new List<PushStructEl>();
              foreach (XmlElement inner in elem.ChildNodes)
              {
                var v = inner.Attributes["Value"]?.Value;
                structs.Add(new PushStructEl { Name = inner.Name, Value = v ?? "" });
              }

              pushMessageDatas.Add(new PushMessageData
              {
                CurrentType = PushMessageType.StructVal,
                LogName = key,
                Value = null,
                Structure = structs
              });
            }
            else
            {
              var v = elem.Attributes["Value"]?.Value;
              // Element names other than these four map to None but are still added with their
              // Value text.
              var pmt = elem.Name switch
              {
                "Enum" => PushMessageType.EnumVal,
                "OctetString" => PushMessageType.OctVal,
                "Int64" => PushMessageType.Int64Val,
                "UInt32" => PushMessageType.UInt32Val,
                _ => PushMessageType.None
              };

              pushMessageDatas.Add(new PushMessageData
              {
                CurrentType = pmt,
                LogName = key,
                Value = v,
                Structure = null
              });
            }
            idx++;
          }
        }
      }
      catch (Exception ex)
      {
        Error = ex.Message;
      }
    }

    /// <summary>
    /// Reads the text as hex byte pairs and keeps only bytes from 48 to 90 as characters, dropping
    /// the rest. An odd length makes the last Substring throw, and null throws at Length.
    /// </summary>
    private string GetHexStringVal(string val)
    {
      var sb = new StringBuilder();
      for (var i = 0; i < val.Length; i += 2)
      {
        var b = System.Convert.ToByte(val.Substring(i, 2), 16);
        if (b > 47 && b < 91)
          sb.Append((char)b);
      }
      return sb.ToString();
    }

    /// <summary>
    /// Turns hex byte pairs into dot-separated decimal numbers, the form the OC_ constants use;
    /// FF0A becomes 255.10, and empty text returns an empty string.
    /// </summary>
    private string GetLogName(string val)
    {
      var sb = new StringBuilder();
      for (var i = 0; i < val.Length; i += 2)
      {
        if (i != 0)
        {
          sb.Append(".");
        }
        sb.Append($"{System.Convert.ToByte(val.Substring(i, 2), 16)}");
      }
      return sb.ToString();
    }

    /// <summary>
    /// Builds the tariff map with nested loops over the codes array, the five energy keys and, for
    /// each code, the tariff count in tldigits. Each entry carries the code, a dotted name
    /// 1.0.E.8.M.255 (E is the energy index plus one, M the tariff digit), the energy key,
    /// TAG_CAT_TARIFF and T followed by M. For example, the third energy key at tariff 2 gives
    /// 1.0.3.8.2.255, PHT_WRI and T2. There are 5 × 55 = 275 entries in all.
    /// </summary>
    private List<MapData> FillMapData()
    {
      var res = new List<MapData>();
      var digits = "0123456789";
      var dot = ".";
      var empty = "255";

      var codes = new string[] { "CE207", "CE208", "CE210", "CE307", "CE308", "CE310", "CE401" };
      var tldigits = new int[] { 5, 9, 9, 5, 9, 9, 9 };
      var enercodes = new string[] { "PHT_WAI", "PHT_WAE", "PHT_WRI", "PHT_WRE", "PHT_I" };
      var tag1 = "TAG_CAT_TARIFF";
      var T = "T";

      for (var r = 0; r < codes.Length; r++)
      {
        for (var e = 0; e < enercodes.Length; e++)
        {
          for (var m = 0; m < tldigits[r]; m++)
          {
            res.Add(new MapData(
                codes[r],
                string.Concat(digits[1].ToString(), dot, digits[0].ToString(), dot, digits[e + 1].ToString(), dot, digits[8].ToString(), dot, digits[m].ToString(), dot, empty),
                enercodes[e],
                tag1,
                string.Concat(T, digits[m])
            ));
          }
        }
      }

      return res;
    }

    /// <summary>
    /// Lists the localized names of set bits, where bit i names arr[i], joined by newlines; for
    /// example, 5 has bits 0 and 2 set and yields the first and third names. The empty slots at
    /// bits 22 to 26 and bit 31 are never reported, and 0 gives an empty string.
    /// </summary>
    private string GetStateString(int val)
    {
      var bld = new StringBuilder();
      var arr = new[]
      {
            "INITIATIVE_MESSAGE_SELF_DIAGNOSTIC_LOG_EVENT",
            "INITIATIVE_MESSAGE_VOLTAGE_INTERRUPTION",
            "INITIATIVE_MESSAGE_NETWORK_QUALITY_PARAMETERS_LOG_EVENT",
            "INITIATIVE_MESSAGE_MAGNETIC_FIELD_EFFECT",
            "INITIATIVE_MESSAGE_TERMINAL_COVER_OPEN",
            "INITIATIVE_MESSAGE_CASE_OPEN",
            "INITIATIVE_MESSAGE_ACTIVE_POWER_LIMIT_EXCEED",
            "INITIATIVE_MESSAGE_RELAY_OPERATION_AT_MAXIMUM_CURRENT",
            "INITIATIVE_MESSAGE_RELAY_OPERATION_AT_MAGNETIC_FIELD",
            "INITIATIVE_MESSAGE_RELAY_OPERATION_AT_MAXIMUM_VOLTAGE",
            "INITIATIVE_MESSAGE_RELAY_OPERATION_BY_CURRENT_IMBALANCE",
            "INITIATIVE_MESSAGE_RELAY_OPERATION_AT_TEMPERATURE_EXCEEDED",
            "INITIATIVE_MESSAGE_CHANGE_STATE_DIGITAL_INPUTS",
            "INITIATIVE_MESSAGE_THE_PROGRAMMING_LOG_EVENT",
            "INITIATIVE_MESSAGE_CURRENT_IMBALANCE_LIMIT_EXCEED",
            "INITIATIVE_MESSAGE_RELAY_OPERATION_BY_EVENT_MATRIX",
            "INITIATIVE_MESSAGE_RELAY_TO_CLOSED_STATE",
            "INITIATIVE_MESSAGE_ABNORMAL_SITUATION_BREAKAGE_LOW_VOLTAGE_GROUND",
            "INITIATIVE_MESSAGE_ABNORMAL_SITUATION_BREAKAGE_OR_SC_GROUND",
            "INITIATIVE_MESSAGE_ABNORMAL_SITUATION_PHASE_WIRES_MEDIUM_VOLTAGE",
            "INITIATIVE_MESSAGE_VOLTAGE_INTERRUPTION_MORE_10_HOURS",
            "INITIATIVE_MESSAGE_OPENING_CM_COMPARTMENT_COVER",
            "", "", "", "", "",
            "INITIATIVE_MESSAGE_CABINET_OPENING",
            "INITIATIVE_MESSAGE_NEW_EVENT_IN_VOLTAGE_LOG",
            "INITIATIVE_MESSAGE_NEW_EVENT_IN_CURRENT_LOG",
            "INITIATIVE_MESSAGE_NEW_EVENT_IN_ON_OFF_LOG",
            ""
        };

      var bitVal = 1;
      var anySet = false;

      for (int i = 0; i < arr.Length; i++)
      {
        if (!string.IsNullOrEmpty(arr[i]) && (val & bitVal) != 0)
        {
          if (anySet)
          {
            bld.Append('\n');
          }
          else
          {
            anySet = true;
          }
          bld.Append(Localizer.GetString(arr[i]));
        }
        bitVal <<= 1;
      }

      return bld.ToString();
    }

    /// <summary>
    /// Maps reason codes 1, 2 and 3 to their localized text; any other code returns an empty
    /// string, which callers skip.
    /// </summary>
    private string GetAlarmReasonString(int val)
    {
      switch (val)
      {
        case 1:
          return Localizer.GetString("AT_LIB_NODE_INITIATIVE_MESSAGES_1");
        case 2:
          return Localizer.GetString("AT_LIB_NODE_INITIATIVE_MESSAGES_2");
        case 3:
          return Localizer.GetString("AT_LIB_NODE_INITIATIVE_MESSAGES_3");
      }
      return string.Empty;
    }

    /// <summary>
    /// Treats a buffer as wrapper framing when it has at least 8 bytes, the wrapper header length,
    /// and starts with the version bytes 00 01. Everything else, including null, is handled as
    /// HDLC.
    /// </summary>
    private static InterfaceType DetectInterface(byte[] data)
    {
      if (data != null && data.Length >= 8 && data[0] == 0x00 && data[1] == 0x01)
      {
        return InterfaceType.WRAPPER;
      }

      return InterfaceType.HDLC;
    }
  }
}
