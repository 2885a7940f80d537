/*
 * Turns device reply text into display fields on an Nx01ParserModel and keeps each reply so it can
 * be replayed. ParseResponce collapses whitespace, splits the reply into tokens and picks the
 * first token that each Check predicate accepts. It passes that token to the matching Parse
 * method, which writes raw values or localized strings from Main.GetString and Resources into the
 * model. Replies are recorded in the model's IncomingMessages and, for live calls, in
 * _NumbAndMessages keyed by phone number. Refresh and Update push the stored replies back through
 * the same path. Fields accumulate across replies, but Error is reset by each reply that has no
 * error token, so the returned result reflects only the latest reply.
 */
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DirectTools.Utils;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Nb02Lib.ParserReference;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.ExchangeUtil;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Parsers;

/// <summary>
/// Holds one current model plus a reply log. Clear(false) swaps in a new model but keeps the log,
/// so Refresh can rebuild the model from it.
/// </summary>
public class Nx01Parser : IParser
{
  /// <summary>
  /// ParseResponce reads this property once per call and writes into that model. Clear assigns a
  /// new one, so GetModel must be called again afterwards to see the fresh state.
  /// </summary>
  public Nx01ParserModel Model { get; set; } = new Nx01ParserModel();

  /// <summary>
  /// Reply log keyed by phone number; replies with a null or empty number go under "Direct". Each
  /// list keeps duplicates in arrival order, and Refresh replays them in that order.
  /// </summary>
  public Dictionary<string, List<string>> _NumbAndMessages = new Dictionary<string, List<string>>();
  /// <summary>
  /// RemoveSpace has already collapsed every whitespace run, CR and LF included, to one space. Only
  /// the single space can still occur here, so tokens are space-separated words.
  /// </summary>
  private string[] StateSplitSeparator = new string[6]
  {
    "\r\n",
    " ",
    "  ",
    "\n\n",
    "\n\r",
    "\r\r"
  };
  private const string _DirectKey = "Direct";
  private int count;

  /// <summary>
  /// With the default true, both the model and the reply log are emptied. With false only the model
  /// is reset, so a later Refresh can rebuild it from the log.
  /// </summary>
  public void Clear(bool clearInboundMessages = true)
  {
    this.Model = new Nx01ParserModel();
    if (!clearInboundMessages)
      return;
    this._NumbAndMessages.Clear();
  }

  public Nx01ParserModel GetModel() => this.Model;

  public ParserModelBase GetParserModel() => (ParserModelBase) this.Model;

  /// <summary>
  /// Replays every logged reply into the current model with refresh true, so nothing is logged
  /// twice. The "Direct" key is mapped back to a null number, which repeats the original call.
  /// </summary>
  public void Refresh()
  {
    foreach (KeyValuePair<string, List<string>> numbAndMessage in this._NumbAndMessages)
    {
      foreach (string message in numbAndMessage.Value)
      {
        if (numbAndMessage.Key == "Direct")
          this.ParseResponce(message, (string) null, true);
        else
          this.ParseResponce(message, numbAndMessage.Key, true);
      }
    }
  }

  public MessagingResult ParseResponce(
    string message,
    string phoneNumb,
    bool refresh = false)
  {
    // A reply containing both OK and ERROR anywhere, e.g. "OK ERROR", returns success before any
    // parsing or storing. It leaves no trace in the model or the log.
    if (message.Contains("OK") && message.Contains("ERROR"))
      return MessagingResult.Success((List<string>) null);
    MessagingResult.Success((List<string>) null);
    // Example: "IMEI:861234567890123\r\n  STAT_A3" becomes "IMEI:861234567890123 STAT_A3", which
    // gives two tokens.
    message = this.RemoveSpace(message);
    List<string> tokens = ((IEnumerable<string>) message.Split(this.StateSplitSeparator, StringSplitOptions.RemoveEmptyEntries)).ToList<string>();
    Nx01ParserModel model = this.Model;
    // The normalized text is stored only once, so a repeated identical reply is not added again.
    if (!model.IncomingMessages.Contains(message))
      model.IncomingMessages.Add(message);
    // For each field, only the first matching token is used. The predicates overlap: a token
    // holding "IP" passes CheckIp unless it also contains "v6", and an 8-character uppercase hex
    // token passes CheckIpDalnovo. The order of these tests does not affect the result, because each
    // field takes its own first match.
    string ipDalnovoToken = tokens.FirstOrDefault<string>((Func<string, bool>) (x => this.CheckIpDalnovo(x)));
    string errorToken = tokens.FirstOrDefault<string>((Func<string, bool>) (x => this.ErrorCheck(x)));
    string statToken = tokens.FirstOrDefault<string>((Func<string, bool>) (x => this.CheckStat(x)));
    string ipToken = tokens.FirstOrDefault<string>((Func<string, bool>) (x => this.CheckIp(x)));
    string ipv6Token = tokens.FirstOrDefault<string>((Func<string, bool>) (x => this.CheckIpv6(x)));
    string imeiToken = tokens.FirstOrDefault<string>((Func<string, bool>) (x => this.CheckImei(x)));
    string iccidToken = tokens.FirstOrDefault<string>((Func<string, bool>) (x => this.CheckIccid(x)));
    string passToken = tokens.FirstOrDefault<string>((Func<string, bool>) (x => this.CheckPass(x)));
    string extendedStateToken = tokens.FirstOrDefault<string>((Func<string, bool>) (x => this.CheckExtendedModuleState(x)));
    string scsdToken = tokens.FirstOrDefault<string>((Func<string, bool>) (x => this.CheckScsd(x)));
    // The version token is applied first, so ModulVers and Scope are already set when the other
    // tokens in the same reply are parsed, and the reply is still stored below.
    if (!string.IsNullOrEmpty(scsdToken))
    {
      this.ParseScsd(ref model, scsdToken);
    }
    if (!string.IsNullOrEmpty(ipDalnovoToken))
      this.ParseIpDalnovo(ref model, ipDalnovoToken);
    // Error holds only the current reply's error: a reply without an error token clears the
    // earlier text. ERR_CCID never reaches this branch because ErrorCheck rejects it and
    // CheckIccid takes it.
    if (!string.IsNullOrEmpty(errorToken))
      this.ParseError(ref model, errorToken);
    else
      model.Error = string.Empty;
    if (!string.IsNullOrEmpty(ipToken))
      this.ParseIp(ref model, ipToken);
    if (!string.IsNullOrEmpty(statToken))
      this.ParseStat(ref model, statToken);
    if (!string.IsNullOrEmpty(imeiToken))
      this.ParseImei(ref model, imeiToken);
    if (!string.IsNullOrEmpty(iccidToken))
      this.ParseIccid(ref model, iccidToken);
    if (!string.IsNullOrEmpty(extendedStateToken))
      this.ParseExtendedState(ref model, extendedStateToken);
    if (!string.IsNullOrEmpty(ipv6Token))
      this.ParseIpv6(ref model, ipv6Token);
    // Replays (refresh true) are not logged again. Live replies are appended under their number or
    // "Direct", and duplicates are kept.
    if (!refresh)
    {
      if (string.IsNullOrEmpty(phoneNumb))
      {
        if (this._NumbAndMessages.ContainsKey("Direct"))
          this._NumbAndMessages["Direct"].Add(message);
        else
          this._NumbAndMessages.Add("Direct", new List<string>()
          {
            message
          });
      }
      else if (this._NumbAndMessages.ContainsKey(phoneNumb))
        this._NumbAndMessages[phoneNumb].Add(message);
      else
        this._NumbAndMessages.Add(phoneNumb, new List<string>()
        {
          message
        });
    }
    // Any error text set by ParseError turns into an error result, yet all other fields from this
    // reply have already been written.
    return !string.IsNullOrEmpty(model.Error) ? MessagingResult.Error(model.Error) : MessagingResult.Success((List<string>) null);
  }

  /// <summary>
  /// Re-parses the model's stored replies with refresh false. Each stored reply is already
  /// normalized, so ParseResponce finds it in IncomingMessages and adds nothing to the list being
  /// iterated. Each one is, however, appended again to the "Direct" log.
  /// </summary>
  public void Update()
  {
    foreach (string incomingMessage in this.Model.IncomingMessages)
      this.ParseResponce(incomingMessage, (string) null, false);
  }

  /// <summary>
  /// A bare 15 or 16 character token is the IMEI itself; CheckImei accepts such tokens only when
  /// all their characters are digits. Otherwise the value follows the last '_' or, failing that,
  /// the first ':', e.g. "IMEI:861234567890123" gives "861234567890123". With neither separator the
  /// index is -1, and the whole token is kept.
  /// </summary>
  private void ParseImei(ref Nx01ParserModel conteiner, string text)
  {
    if (text.Length == 15 || text.Length == 16)
    {
      conteiner.Imei = text;
    }
    else
    {
      int separatorIndex = text.LastIndexOf('_');
      if (separatorIndex == -1)
        separatorIndex = text.IndexOf(':');
      conteiner.Imei = text.Substring(separatorIndex + 1);
    }
  }

  private void ParseIp(ref Nx01ParserModel conteiner, string text)
  {
    int separatorIndex = text.LastIndexOf('_');
    if (separatorIndex == -1)
      separatorIndex = text.IndexOf(':');
    conteiner.Ip = text.Substring(separatorIndex + 1);
  }

  /// <summary>
  /// Four hex byte pairs become a dotted decimal address; for example "C0A80001" gives 192.168.0.1.
  /// CheckIpDalnovo has already ensured exactly 8 uppercase hex characters.
  /// </summary>
  private void ParseIpDalnovo(ref Nx01ParserModel conteiner, string text)
  {
    System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
    stringBuilder.Append(System.Convert.ToByte(text.Substring(0, 2), 16).ToString());
    stringBuilder.Append('.');
    stringBuilder.Append(System.Convert.ToByte(text.Substring(2, 2), 16).ToString());
    stringBuilder.Append('.');
    stringBuilder.Append(System.Convert.ToByte(text.Substring(4, 2), 16).ToString());
    stringBuilder.Append('.');
    stringBuilder.Append(System.Convert.ToByte(text.Substring(6, 2), 16).ToString());
    conteiner.IpDalnovo = stringBuilder.ToString();
  }

  /// <summary>
  /// The tail must be one or two hex digits; otherwise Convert.ToByte throws out of ParseResponce.
  /// Example STAT_A3: 0xA3 is 10100011, so bits 0 and 1 are set (antenna out, Ethernet yes) and
  /// bits 2 and 3 are clear (GainIp no, SIM 1).
  /// </summary>
  private void ParseStat(ref Nx01ParserModel conteiner, string text)
  {
    int separatorIndex = text.LastIndexOf('_');
    if (separatorIndex == -1)
      separatorIndex = text.IndexOf(':');
    byte stat = System.Convert.ToByte(text.Substring(separatorIndex + 1), 16);
    if (this.IsBitSet((int) stat, 0))
      conteiner.AnntennStateStr = Resources.Lang_Stat_Ant_Out;
    else
      conteiner.AnntennStateStr = Resources.Lang_Stat_Ant_In;
    if (this.IsBitSet((int) stat, 1))
      conteiner.EthernetMode = Main.GetString("Lang_Yes", ResourceSource.UsbGsmTools);
    else
      conteiner.EthernetMode = Main.GetString("Lang_No", ResourceSource.UsbGsmTools);
    if (this.IsBitSet((int) stat, 2))
      conteiner.GainIp = Main.GetString("Lang_Yes", ResourceSource.UsbGsmTools);
    else
      conteiner.GainIp = Main.GetString("Lang_No", ResourceSource.UsbGsmTools);
    if (this.IsBitSet((int) stat, 3))
      conteiner.CurrentSim = Main.GetString("Lang_Sim_2", ResourceSource.UsbGsmTools);
    else
      conteiner.CurrentSim = Main.GetString("Lang_Sim_1", ResourceSource.UsbGsmTools);
    // Bits 5 to 7 hold the DalnovoState value. For 0xA3, (0xA3 >> 5) & 7 = 5; that value has no case,
    // so DalnovoState keeps its previous value.
    switch ((Nx01Parser.DalnovoState) this.GetBitFrame((uint) stat, 5, 3))
    {
      case Nx01Parser.DalnovoState.NoConnect:
        conteiner.DalnovoState = Main.GetString("Lang_DalnovoStateNoConnect", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.DalnovoState.SendRequest:
        conteiner.DalnovoState = Main.GetString("Lang_DalnovoStateWait", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.DalnovoState.GainAns:
        conteiner.DalnovoState = Main.GetString("Lang_DalnovoStateGainAns", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.DalnovoState.NoReg:
        // Scope comes from the version token, set earlier in this reply or kept from a previous
        // one. When its first two values are 2 and 6, NoReg is shown with the GainAns text.
        if (conteiner.Scope.V0 == 2 && conteiner.Scope.V1 == 6)
          conteiner.DalnovoState = Main.GetString("Lang_DalnovoStateGainAns", ResourceSource.UsbGsmTools);
        else
          conteiner.DalnovoState = Main.GetString("Lang_DalnovoStateNoReg", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.DalnovoState.Err:
        conteiner.DalnovoState = Main.GetString("Lang_DalnovoStateErr", ResourceSource.UsbGsmTools);
        break;
    }
  }

  /// <summary>
  /// Each of the first seven characters after the separator is one hex field. Because MODULE_STATUS
  /// itself contains '_', the digits are found only when another '_' follows the name.
  /// MODULE_STATUS_A21C394 gives HTTP loader On (A), GPRS TcpClientDynIp (2), MQTT enabled (1),
  /// loader Apply (C), registration GainIpNb (3), signal level 9 (9) and transceiver version "4".
  /// Fewer than seven characters, or a non-hex one, makes this throw.
  /// </summary>
  private void ParseExtendedState(ref Nx01ParserModel conteiner, string text)
  {
    int separatorIndex = text.LastIndexOf('_');
    if (separatorIndex == -1)
      separatorIndex = text.IndexOf(':');
    string stateDigits = text.Substring(separatorIndex + 1);
    this.HttpLoaderCheck((Nx01Parser.NbLoader) System.Convert.ToInt16(stateDigits[0].ToString(), 16), ref conteiner);
    this.GprsCheck((Nx01Parser.GprsDisc) System.Convert.ToInt16(stateDigits[1].ToString(), 16), ref conteiner);
    this.MqttCheck((Nx01Parser.SimDisc) System.Convert.ToInt16(stateDigits[2].ToString(), 16), ref conteiner);
    this.LoaderCheck((Nx01Parser.NbLoader) System.Convert.ToInt16(stateDigits[3].ToString(), 16), ref conteiner);
    this.RegistrerionStateCheck((Nx01Parser.NetRegistrationStatus) System.Convert.ToInt16(stateDigits[4].ToString(), 16), ref conteiner);
    this.NetSignalCheck((Nx01Parser.NetSignalLevel) System.Convert.ToInt16(stateDigits[5].ToString(), 16), ref conteiner);
    conteiner.TransiverVers = stateDigits[6].ToString();
  }

  /// <summary>
  /// Tokens of 18 to 20 characters are kept whole, and ERR_CCID becomes the localized ICCID error
  /// text. Other tokens are cut after the last '_' or the first ':', e.g.
  /// "CCID:89701012345678901234" gives the digits alone.
  /// </summary>
  private void ParseIccid(ref Nx01ParserModel conteiner, string text)
  {
    bool flag = true;
    if (text.Length == 18 || text.Length == 19 || text.Length == 20)
    {
      if (!flag)
        return;
      conteiner.CCID = text;
    }
    else
    {
      if (text == "ERR_CCID")
      {
        conteiner.CCID = Main.GetString("Lang_IccidErr", ResourceSource.UsbGsmTools);
      }
      else
      {
        int separatorIndex = text.LastIndexOf('_');
        if (separatorIndex == -1)
          separatorIndex = text.IndexOf(':');
        conteiner.CCID = text.Substring(separatorIndex + 1);
      }
    }
  }

  /// <summary>
  /// IndexOf finds the first ':', so the colons inside the address survive: "IPv6:fe80::1" gives
  /// "fe80::1". An '_' anywhere in the token takes precedence over the colon.
  /// </summary>
  private void ParseIpv6(ref Nx01ParserModel conteiner, string text)
  {
    int separatorIndex = text.LastIndexOf('_');
    if (separatorIndex == -1)
      separatorIndex = text.IndexOf(':');
    conteiner.Ipv6 = text.Substring(separatorIndex + 1);
  }

  /// <summary>
  /// Everything after the last 'v' goes to Scsd.CreateScsd, which CheckScsd already accepted for
  /// this same token. The whole token is kept as ModulVers.
  /// </summary>
  private MessagingResult ParseScsd(ref Nx01ParserModel conteiner, string text)
  {
    Scsd scsd = Scsd.CreateScsd(text.Substring(text.LastIndexOf('v') + 1));
    conteiner.ModulVers = text;
    conteiner.Scope = scsd;
    return this.GainModuleType(scsd.V2.ToString(), scsd.V3.ToString(), ref conteiner);
  }

  /// <summary>
  /// The two characters after the first '_' are read as a decimal code. ERR_05_1A gives 5,
  /// WrongParamValue, and because the token is longer than 6 characters, the hex pair after the
  /// last '_' (0x1A = 26) is appended as ": 26". A failed parse leaves 0, so ERROR (no '_', reads
  /// "ER") falls to the generic ERRXX text. Fewer than two characters after the '_' throws.
  /// </summary>
  private void ParseError(ref Nx01ParserModel conteiner, string text)
  {
    int result;
    int.TryParse(text.Substring(text.IndexOf('_') + 1, 2), out result);
    switch ((Nx01Parser.ModulResponseErr) result)
    {
      case Nx01Parser.ModulResponseErr.SmsFormatFail:
        conteiner.Error = Main.GetString("Lang_ERR01", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.ModulResponseErr.WrongPassword:
        conteiner.Error = Main.GetString("Lang_ERR02", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.ModulResponseErr.UnknownCommandHeader:
        conteiner.Error = Main.GetString("Lang_ERR03", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.ModulResponseErr.WrongByteCount:
        conteiner.Error = Main.GetString("Lang_ERR04", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.ModulResponseErr.WrongParamValue:
        if (text.Length > 6)
        {
          byte header = System.Convert.ToByte(text.Substring(text.LastIndexOf('_') + 1, 2), 16);
          conteiner.Error = Main.GetString("Lang_ERR05", ResourceSource.UsbGsmTools).Substring(0, Main.GetString("Lang_ERR05", ResourceSource.UsbGsmTools).Length) + ": " + this.GetParamName(header);
          break;
        }
        conteiner.Error = Main.GetString("Lang_ERR05", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.ModulResponseErr.WrongCommand:
        conteiner.Error = Main.GetString("Lang_ERR06", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.ModulResponseErr.CheckSumErr:
        conteiner.Error = Main.GetString("Lang_ERR07", ResourceSource.UsbGsmTools);
        break;
      default:
        conteiner.Error = Main.GetString("Lang_ERRXX", ResourceSource.UsbGsmTools);
        break;
    }
  }

  private MessagingResult GainModuleType(string v2, string v3, ref Nx01ParserModel StatusDisc)
  {
    int parsedV2;
    int.TryParse(v2, out parsedV2);
    int parsedV3;
    int.TryParse(v3, out parsedV3);
    return MessagingResult.Success((List<string>) null);
  }

  /// <summary>
  /// Only digit 0 reads as disabled; any other hex digit, not just 1, reads as enabled.
  /// </summary>
  private void MqttCheck(Nx01Parser.SimDisc numb, ref Nx01ParserModel StatusDisc)
  {
    if (numb == Nx01Parser.SimDisc.Undiscover)
      StatusDisc.MQTTState = Main.GetString("Lang_Disable", ResourceSource.UsbGsmTools);
    else
      StatusDisc.MQTTState = Main.GetString("Lang_Enable", ResourceSource.UsbGsmTools);
  }

  /// <summary>
  /// Digits other than 0, A, B and C leave LoaderState as an earlier reply set it.
  /// </summary>
  private void LoaderCheck(Nx01Parser.NbLoader numb, ref Nx01ParserModel StatusDisc)
  {
    switch (numb)
    {
      case Nx01Parser.NbLoader.Off:
        StatusDisc.LoaderState = Main.GetString("Lang_State_Loader_0", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.NbLoader.On:
        StatusDisc.LoaderState = Main.GetString("Lang_State_Loader_1", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.NbLoader.Download:
        StatusDisc.LoaderState = Main.GetString("Lang_State_Loader_2", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.NbLoader.Apply:
        StatusDisc.LoaderState = Main.GetString("Lang_State_Loader_3", ResourceSource.UsbGsmTools);
        break;
    }
  }

  /// <summary>
  /// Same mapping as LoaderCheck, but read from the first status digit. Digits 1 to 9 and D to F
  /// leave HttpLoaderState unchanged.
  /// </summary>
  private void HttpLoaderCheck(Nx01Parser.NbLoader numb, ref Nx01ParserModel StatusDisc)
  {
    switch (numb)
    {
      case Nx01Parser.NbLoader.Off:
        StatusDisc.HttpLoaderState = Main.GetString("Lang_State_Loader_0", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.NbLoader.On:
        StatusDisc.HttpLoaderState = Main.GetString("Lang_State_Loader_1", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.NbLoader.Download:
        StatusDisc.HttpLoaderState = Main.GetString("Lang_State_Loader_2", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.NbLoader.Apply:
        StatusDisc.HttpLoaderState = Main.GetString("Lang_State_Loader_3", ResourceSource.UsbGsmTools);
        break;
    }
  }

  /// <summary>
  /// Unlike the other checks, unmatched digits (4 to 6 and C to F) overwrite GprsState with the
  /// literal "ERR" instead of keeping the old text.
  /// </summary>
  private void GprsCheck(Nx01Parser.GprsDisc numb, ref Nx01ParserModel StatusDisc)
  {
    switch (numb)
    {
      case Nx01Parser.GprsDisc.Off:
        StatusDisc.GprsState = Main.GetString("Lang_Disable", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.GprsDisc.DynamicIp:
        StatusDisc.GprsState = Main.GetString("Lang_GprsStateDynamicIP", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.GprsDisc.TcpClientDynIp:
        StatusDisc.GprsState = Main.GetString("Lang_GprsStateTcpClient", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.GprsDisc.RegDalnovo:
        StatusDisc.GprsState = Main.GetString("Lang_GprsStateDalnovoReg", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.GprsDisc.StaticIp:
        StatusDisc.GprsState = Main.GetString("Lang_GprsStateStaticIp", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.GprsDisc.TcpStaticIpOpenPort:
        StatusDisc.GprsState = Main.GetString("Lang_GprsStateTcpStatic", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.GprsDisc.TcpStaticIpClientConnect:
        StatusDisc.GprsState = Main.GetString("Lang_GprsStateTcpStaticConnect", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.GprsDisc.NiidConfig:
        StatusDisc.GprsState = Main.GetString("Lang_GprsStateNiddConfig", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.GprsDisc.NiddWork:
        StatusDisc.GprsState = Main.GetString("Lang_GprsStateNiddWork", ResourceSource.UsbGsmTools);
        break;
      default:
        StatusDisc.GprsState = "ERR";
        break;
    }
  }

  /// <summary>
  /// Digits 2, 8, A and B have no member and leave RegistrationState unchanged. Apart from 0, the
  /// resource keys follow the hex digit, e.g. digit D uses Lang_State_NetRegr_D.
  /// </summary>
  private void RegistrerionStateCheck(
    Nx01Parser.NetRegistrationStatus numb,
    ref Nx01ParserModel StatusDisc)
  {
    switch (numb)
    {
      case Nx01Parser.NetRegistrationStatus.NotRegistered:
        StatusDisc.RegistrationState = Main.GetString("Lang_NetRegStateNotReg", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.NetRegistrationStatus.RegisteredNb:
        StatusDisc.RegistrationState = Main.GetString("Lang_State_NetRegr_1", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.NetRegistrationStatus.GainIpNb:
        StatusDisc.RegistrationState = Main.GetString("Lang_State_NetRegr_3", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.NetRegistrationStatus.RegistredNidd:
        StatusDisc.RegistrationState = Main.GetString("Lang_State_NetRegr_9", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.NetRegistrationStatus.SimNotFound:
        StatusDisc.RegistrationState = Main.GetString("Lang_State_NetRegr_F", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.NetRegistrationStatus.RegisteredGsm:
        StatusDisc.RegistrationState = Main.GetString("Lang_State_NetRegr_4", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.NetRegistrationStatus.GainIpGsm:
        StatusDisc.RegistrationState = Main.GetString("Lang_State_NetRegr_5", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.NetRegistrationStatus.RegisteredCat:
        StatusDisc.RegistrationState = Main.GetString("Lang_State_NetRegr_6", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.NetRegistrationStatus.GainIpCat:
        StatusDisc.RegistrationState = Main.GetString("Lang_State_NetRegr_7", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.NetRegistrationStatus.NetSearch:
        StatusDisc.RegistrationState = Main.GetString("Lang_State_NetRegr_D", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.NetRegistrationStatus.RegestrationCancel:
        StatusDisc.RegistrationState = Main.GetString("Lang_State_NetRegr_E", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.NetRegistrationStatus.FullSearch:
        StatusDisc.RegistrationState = Main.GetString("Lang_State_NetRegr_C", ResourceSource.UsbGsmTools);
        break;
    }
  }

  /// <summary>
  /// Digits 0 to 9 map to SignalLevel0 through SignalLevel9, while A to F leave NetSignal
  /// unchanged.
  /// </summary>
  private void NetSignalCheck(Nx01Parser.NetSignalLevel numb, ref Nx01ParserModel StatusDisc)
  {
    switch (numb)
    {
      case Nx01Parser.NetSignalLevel.dBm113:
        StatusDisc.NetSignal = Main.GetString("Lang_SignalLevel0", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.NetSignalLevel.dBm109:
        StatusDisc.NetSignal = Main.GetString("Lang_SignalLevel1", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.NetSignalLevel.dBm103:
        StatusDisc.NetSignal = Main.GetString("Lang_SignalLevel2", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.NetSignalLevel.dBm97:
        StatusDisc.NetSignal = Main.GetString("Lang_SignalLevel3", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.NetSignalLevel.dBm91:
        StatusDisc.NetSignal = Main.GetString("Lang_SignalLevel4", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.NetSignalLevel.dBm85:
        StatusDisc.NetSignal = Main.GetString("Lang_SignalLevel5", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.NetSignalLevel.dBm79:
        StatusDisc.NetSignal = Main.GetString("Lang_SignalLevel6", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.NetSignalLevel.dBm73:
        StatusDisc.NetSignal = Main.GetString("Lang_SignalLevel7", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.NetSignalLevel.dBm67:
        StatusDisc.NetSignal = Main.GetString("Lang_SignalLevel8", ResourceSource.UsbGsmTools);
        break;
      case Nx01Parser.NetSignalLevel.dBm61:
        StatusDisc.NetSignal = Main.GetString("Lang_SignalLevel9", ResourceSource.UsbGsmTools);
        break;
    }
  }

  /// <summary>
  /// Collapses every whitespace run, CR and LF included, to one space and trims both ends. Applying
  /// it twice gives the same text.
  /// </summary>
  private string RemoveSpace(string resp) => Regex.Replace(resp, "\\s+", " ").Trim();

  /// <summary>
  /// True only for exactly eight characters from 0-9 and uppercase A-F, so lowercase hex fails. A
  /// plain number such as 12345678 also qualifies and would show as 18.52.86.120.
  /// </summary>
  private bool CheckIpDalnovo(string message)
  {
    bool result = true;
    if (message.Length == 8)
      result = !new Regex("[^0-9A-F]").IsMatch(message);
    else
      result = false;
    return result;
  }

  /// <summary>
  /// Any token containing ERR counts, such as ERR_03 or ERROR, except exactly ERR_CCID.
  /// </summary>
  private bool ErrorCheck(string message)
  {
    bool result = true;
    if (!message.Contains("ERR") || message == "ERR_CCID")
      result = false;
    return result;
  }

  private bool CheckStat(string message)
  {
    bool result = true;
    if (!message.Contains("STAT_"))
      result = false;
    return result;
  }

  /// <summary>
  /// Tokens with IP that also contain v6, such as "IPv6:...", are left to CheckIpv6. Contains is
  /// case-sensitive, so lowercase "ip" does not match.
  /// </summary>
  private bool CheckIp(string message)
  {
    bool result = true;
    if (!message.Contains("IP") || message.Contains("v6"))
      result = false;
    return result;
  }

  private bool CheckIpv6(string message)
  {
    bool result = true;
    if (!message.Contains("IPv6"))
      result = false;
    return result;
  }

  /// <summary>
  /// Accepts any token containing IMEI, or a bare token of 15 or 16 characters that are all digits.
  /// The nullable wrapping reduces to the All result.
  /// </summary>
  private bool CheckImei(string message)
  {
    bool result = true;
    if (!message.Contains("IMEI"))
    {
      if (message.Length == 15 || message.Length == 16)
      {
        bool? allDigits = ((IEnumerable<char>) message.ToCharArray()).All<char>((Func<char, bool>) (x => char.IsDigit(x)));
        bool expected = true;
        result = allDigits.GetValueOrDefault() == expected & allDigits.HasValue;
      }
      else
        result = false;
    }
    return result;
  }

  /// <summary>
  /// True for any token containing CCID, ERR_CCID included, and for a bare 18 to 20 character token
  /// made only of letters and digits.
  /// </summary>
  private bool CheckIccid(string message)
  {
    bool result = true;
    if (!message.Contains("CCID"))
    {
      if (!message.Contains("CCID"))
      {
        if (message.Length >= 18 && message.Length <= 20)
        {
          if (new Regex("[^0-9A-Za-z]").IsMatch(message))
            result = false;
        }
        else
          result = false;
      }
      else
        result = false;
    }
    if (message.Contains("CCID"))
      result = true;
    if (message == "ERR_CCID")
      result = true;
    return result;
  }

  private bool CheckPass(string message)
  {
    bool result = true;
    if (!message.Contains("PASS"))
      result = false;
    return result;
  }

  private bool CheckExtendedModuleState(string message)
  {
    bool result = true;
    if (!message.Contains("MODULE_STATUS"))
      result = false;
    return result;
  }

  /// <summary>
  /// A token qualifies when it has a 'v' and Scsd.CreateScsd returns non-null for the text after
  /// the last 'v'. Every token with a 'v', such as "IPv6:...", is therefore offered to CreateScsd.
  /// </summary>
  private bool CheckScsd(string message)
  {
    bool result = true;
    int vIndex = message.LastIndexOf('v');
    if (vIndex == -1)
      result = false;
    else if ((object) Scsd.CreateScsd(message.Substring(vIndex + 1)) == null)
      result = false;
    return result;
  }

  /// <summary>
  /// True when bit pos of b is 1, counting from 0 at the least significant bit. IsBitSet(0xA3, 1)
  /// is true and IsBitSet(0xA3, 2) is false.
  /// </summary>
  private bool IsBitSet(int b, int pos) => ((b & 1 << pos) != 0 ? 1 : 0) != 0;

  /// <summary>
  /// Shifts the field down and keeps its low length bits; with position 5 and length 3 the mask is
  /// 0xFFFFFFFF &gt;&gt; 29 = 7. length must be 1 to 32. With 0, C# takes the shift count 32 modulo
  /// 32, which gives a full mask.
  /// </summary>
  private uint GetBitFrame(uint source, int position, int length) => source >> position & 4294967295U >> 32 - length;

  /// <summary>
  /// Shows the parameter header as its decimal value, e.g. 0x1A gives "26".
  /// </summary>
  private string GetParamName(byte header) => header.ToString();

  /// <summary>
  /// Values are the hex digit at position 4 of the module status. The declaration order does not
  /// follow the numeric order.
  /// </summary>
  public enum NetRegistrationStatus
  {
    NotRegistered = 0,
    RegisteredNb = 1,
    FullSearch = 12, // 0x0000000C
    GainIpNb = 3,
    RegisteredGsm = 4,
    GainIpGsm = 5,
    RegisteredCat = 6,
    GainIpCat = 7,
    RegistredNidd = 9,
    NetSearch = 13, // 0x0000000D
    RegestrationCancel = 14, // 0x0000000E
    SimNotFound = 15, // 0x0000000F
  }

  /// <summary>
  /// Decoded from status digit 1; the values 4 to 6 and 12 to 15 have no member.
  /// </summary>
  public enum GprsDisc
  {
    Off,
    DynamicIp,
    TcpClientDynIp,
    RegDalnovo,
    NiidConfig = 7,
    NiddWork = 8,
    StaticIp = 9,
    TcpStaticIpOpenPort = 10, // 0x0000000A
    TcpStaticIpClientConnect = 11, // 0x0000000B
  }

  /// <summary>
  /// Decoded from status digit 5; the values run from 0 to 9 in declaration order.
  /// </summary>
  public enum NetSignalLevel
  {
    dBm113 = 0,
    dBm109 = 1,
    dBm103 = 2,
    dBm97 = 3,
    dBm91 = 4,
    dBm85 = 5,
    dBm79 = 6,
    dBm73 = 7,
    dBm67 = 8,
    dBm61 = 9,
  }

  /// <summary>
  /// Decoded from status digit 2; MqttCheck compares only against Undiscover.
  /// </summary>
  public enum SimDisc
  {
    Undiscover = 0,
    Discover = 1,
  }

  /// <summary>
  /// Shared by status digits 0 and 3. Because of the gap between 0 and 10, digits 1 to 9 match no
  /// member.
  /// </summary>
  public enum NbLoader
  {
    Off = 0,
    On = 10, // 0x0000000A
    Download = 11, // 0x0000000B
    Apply = 12, // 0x0000000C
  }

  public enum CsdDisc
  {
    Off = 0,
    On = 1,
    Off2 = 10, // 0x0000000A
    On2 = 11, // 0x0000000B
  }

  public enum NbClientServer
  {
    Client = 0,
    Server = 1,
  }

  public enum SimBalance
  {
    Disable = 0,
    EnableOrOk = 1,
    Empty = 14, // 0x0000000E
    Fail = 15, // 0x0000000F
  }

  public enum CurrentFrequerency
  {
    NotDetermine = 0,
    MHz900 = 1,
    MHz1800 = 2,
    B1 = 3,
    B3 = 4,
    B5 = 5,
    B7 = 6,
    B8 = 7,
    B20 = 8,
    B31 = 9,
    B38 = 10, // 0x0000000A
    WCDMA900 = 11, // 0x0000000B
    WCDMA2100 = 12, // 0x0000000C
  }

  public enum MeterStatus
  {
    Ok = 0,
    UnknownMeterOrFail = 10, // 0x0000000A
    ReadDateTime1 = 11, // 0x0000000B
    ReadDateTime2 = 12, // 0x0000000C
    ReadDateTime3 = 13, // 0x0000000D
  }

  /// <summary>
  /// Matches the two decimal digits after the first '_' of an error token, e.g. 07 for CheckSumErr.
  /// </summary>
  public enum ModulResponseErr
  {
    SmsFormatFail = 1,
    WrongPassword = 2,
    UnknownCommandHeader = 3,
    WrongByteCount = 4,
    WrongParamValue = 5,
    WrongCommand = 6,
    CheckSumErr = 7,
  }

  /// <summary>
  /// Indexed by bits 5 to 7 of the STAT byte. Only 0 to 4 are members, so the three-bit values 5 to
  /// 7 fall through the switch.
  /// </summary>
  public enum DalnovoState
  {
    NoConnect,
    SendRequest,
    GainAns,
    NoReg,
    Err,
  }
}
