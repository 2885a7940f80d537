/*
 * Turns text replies from a module into an Nx02ParserModel. ParseResponce collapses the whitespace
 * in a reply and splits it into tokens. For each field it takes the first token that field's Check
 * method accepts and passes it to the matching Parse method, which writes display text, mostly
 * localized through Main.GetString, onto the model. Each reply is kept in IncomingMessages and,
 * unless it is being replayed, in _NumbAndMessages under its phone number or the Direct key.
 * Refresh and Update replay stored replies into the current model. Within one call the version
 * token is parsed before the status tokens, because status and registration text read the scope it
 * sets.
 */
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DirectTools.Utils;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Nb02Lib.ParserReference;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.ExchangeUtil;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Parsers;

/// <summary>
/// Keeps both the parsed model and the raw replies it was built from, so the model can be rebuilt
/// by replaying them.
/// </summary>
public class Nx02Parser : IParser
{
    /// <summary>
    /// Clear replaces this with a new instance, so a reference taken from GetModel before a Clear
    /// keeps pointing at the old model.
    /// </summary>
    public Nx02ParserModel Model { get; set; } = new Nx02ParserModel();
    /// <summary>
    /// Key for replies that arrived without a phone number; Refresh turns it back into a null phone
    /// number when replaying them.
    /// </summary>
    public const string _DirectKey = "Direct";
    /// <summary>
    /// Replies per sender key, in arrival order. Only ParseResponce with refresh false adds to it,
    /// and Clear empties it unless told to keep it.
    /// </summary>
    public Dictionary<string, List<string>> _NumbAndMessages = new Dictionary<string, List<string>>();
    /// <summary>
    /// ParseResponce runs RemoveSpace before splitting, which leaves only single spaces, so in
    /// practice only the " " separator ever matches.
    /// </summary>
    string[] StateSplitSeparator = new[] { "\r\n", " ", "  ", "\n\n", "\n\r", "\r\r" };
    private int count;

    /// <summary>
    /// With clearInboundMessages false the stored replies survive, so a following Refresh can
    /// rebuild the fresh model from them.
    /// </summary>
    public void Clear(bool clearInboundMessages = true)
    {
        Model = new Nx02ParserModel();

        if (clearInboundMessages)
            _NumbAndMessages.Clear();
    }

    public Nx02ParserModel GetModel()
    {
        return Model;
    }

    /// <summary>
    /// Returns the same Model as GetModel, typed as ParserModelBase.
    /// </summary>
    public ParserModelBase GetParserModel()
    {
        return Model;
    }

    /// <summary>
    /// Replays every stored reply with refresh true, so nothing is appended to _NumbAndMessages
    /// while it is being enumerated. The returned results are not collected, so afterwards the
    /// model's Error reflects only the last replayed reply.
    /// </summary>
    public void Refresh()
    {
        foreach (var keyPair in _NumbAndMessages)
        {
            foreach (var message in keyPair.Value)
            {
                if (keyPair.Key == _DirectKey)
                    ParseResponce(message, null, true);
                else
                    ParseResponce(message, keyPair.Key, true);
            }
        }
    }

    public MessagingResult ParseResponce(string message, string phoneNumb, bool refresh = false)
    {
        // A reply holding both OK and ERROR returns Success at once: it is neither parsed nor
        // recorded, and the model's Error keeps its previous value.
        if (message.Contains("OK") && message.Contains("ERROR"))
        {
            return MessagingResult.Success();
        }

        var result = MessagingResult.Success();
        // Normalizing first means the stored and deduplicated form is the collapsed text, e.g.
        // "IMEI:1\r\n  OK" is kept as "IMEI:1 OK".
        message = RemoveSpace(message);
        List<string> messages = [.. message.Split(StateSplitSeparator, StringSplitOptions.RemoveEmptyEntries)];
        Nx02ParserModel container = Model;

        // Each normalized reply is kept once; this is why Update can replay the list without
        // adding to it while iterating.
        if (!container.IncomingMessages.Contains(message))
            container.IncomingMessages.Add(message);

        // Each field picks the first token its check accepts, independently of the other fields,
        // so one token can feed several fields and later matching tokens are ignored.
        var ipSentense = messages.FirstOrDefault(x => CheckIpDalnovo(x));
        var errSentense = messages.FirstOrDefault(x => ErrorCheck(x));
        var statSentense = messages.FirstOrDefault(x => CheckStat(x));
        var ipText = messages.FirstOrDefault(x => CheckIp(x));
        var ipv6Text = messages.FirstOrDefault(x => CheckIpv6(x));
        var imeiText = messages.FirstOrDefault(x => CheckImei(x));
        var iccidText = messages.FirstOrDefault(x => CheckIccid(x));
        var passText = messages.FirstOrDefault(x => CheckPass(x));
        var stateText = messages.FirstOrDefault(x => CheckExtendedModuleState(x));
        var scsdText = messages.FirstOrDefault(x => CheckScsd(x));

        // The version token goes first because ParseStat and the registration check read the scope
        // it stores. An Error result returns before the error field is reset and before the reply
        // is recorded.
        if (!string.IsNullOrEmpty(scsdText))
        {
            var scope = ParseScsd(ref container, scsdText);

            if (scope.Result == Results.Error)
                return scope;
        }

        if (!string.IsNullOrEmpty(ipSentense))
        {
            ParseIpDalnovo(ref container, ipSentense);
        }

        // Error is cleared when the reply has no error token, so from here on it describes this
        // reply only.
        if (!string.IsNullOrEmpty(errSentense))
        {
            ParseError(ref container, errSentense);
        }
        else
        {
            container.Error = string.Empty;
        }

        if (!string.IsNullOrEmpty(ipText))
        {
            ParseIp(ref container, ipText);
        }

        if (!string.IsNullOrEmpty(statSentense))
        {
            ParseStat(ref container, statSentense);
        }

        if (!string.IsNullOrEmpty(imeiText))
        {
            ParseImei(ref container, imeiText);
        }

        if (!string.IsNullOrEmpty(iccidText))
        {
            ParseIccid(ref container, iccidText);
        }

        if (!string.IsNullOrEmpty(stateText))
        {
            ParseExtendedState(ref container, stateText);
        }

        if (!string.IsNullOrEmpty(ipv6Text))
        {
            ParseIpv6(ref container, ipv6Text);
        }

        // Replays pass refresh true so a reply is not stored twice; a null or empty phone number
        // files the reply under the Direct key.
        if (!refresh)
        {
            if (string.IsNullOrEmpty(phoneNumb))
            {
                if (_NumbAndMessages.ContainsKey(_DirectKey))
                    _NumbAndMessages[_DirectKey].Add(message);
                else
                    _NumbAndMessages.Add(_DirectKey, new List<string>() { message });
            }
            else
            {
                if (_NumbAndMessages.ContainsKey(phoneNumb))
                    _NumbAndMessages[phoneNumb].Add(message);
                else
                    _NumbAndMessages.Add(phoneNumb, new List<string>() { message });
            }
        }

        // The other fields are already filled when an error result is returned.
        if (!string.IsNullOrEmpty(container.Error))
        {
            return MessagingResult.Error(container.Error);
        }
        return MessagingResult.Success();
    }


    /// <summary>
    /// Replays IncomingMessages with refresh false, so each replayed reply is appended again to the
    /// Direct list in _NumbAndMessages, whatever number it first came with.
    /// </summary>
    public void Update()
    {
        foreach (var message in Model.IncomingMessages)
        {
            ParseResponce(message, null);
        }
    }


    /// <summary>
    /// A bare 15 or 16 character token is taken whole. Otherwise the value is the text after the
    /// last '_' or, if there is none, after the first ':', e.g. "IMEI:123456789012345" gives the
    /// digits. With neither separator the index is -1 and the whole token is kept.
    /// </summary>
    private void ParseImei(ref Nx02ParserModel conteiner, string text)
    {
        if (text.Length == 15 || text.Length == 16)
        {
            conteiner.Imei = text;
            return;
        }

        int index = text.LastIndexOf('_');

        if (index == -1)
            index = text.IndexOf(':');

        conteiner.Imei = text.Substring(index + 1);
    }

    private void ParseIp(ref Nx02ParserModel conteiner, string text)
    {
        int index = text.LastIndexOf('_');

        if (index == -1)
            index = text.IndexOf(':');

        conteiner.Ip = text.Substring(index + 1);
    }

    private void ParseIpDalnovo(ref Nx02ParserModel conteiner, string text)
    {
        StringBuilder builder = new StringBuilder();

        builder.Append(Convert.ToByte(text.Substring(0, 2), 16).ToString());
        builder.Append('.');
        builder.Append(Convert.ToByte(text.Substring(2, 2), 16).ToString());
        builder.Append('.');
        builder.Append(Convert.ToByte(text.Substring(4, 2), 16).ToString());
        builder.Append('.');
        builder.Append(Convert.ToByte(text.Substring(6, 2), 16).ToString());

        conteiner.IpDalnovo = builder.ToString();
    }

    public enum MeterStatus
    {
        Ok = 0x00,
        UnknownMeterOrFail = 0x0A,
        ReadDateTime1 = 0x0B,
        ReadDateTime2 = 0x0C,
        ReadDateTime3 = 0x0D
    }


    /// <summary>
    /// Reads the hex byte after the last '_' or first ':'; non-hex text or a value above FF makes
    /// Convert.ToByte throw. Bit 1 drives EthernetMode and bit 2 drives GainIp, each as localized
    /// yes or no text.
    /// </summary>
    private void ParseStat(ref Nx02ParserModel conteiner, string text)
    {
        int index = text.LastIndexOf('_');

        if (index == -1)
            index = text.IndexOf(':');

        byte source = Convert.ToByte(text.Substring(index + 1), 16);

        if (IsBitSet(source, 1))
            conteiner.EthernetMode = Main.GetString("Lang_Yes", ResourceSource.UsbGsmTools);
        else
            conteiner.EthernetMode = Main.GetString("Lang_No", ResourceSource.UsbGsmTools);
        if (IsBitSet(source, 2))
            conteiner.GainIp = Main.GetString("Lang_Yes", ResourceSource.UsbGsmTools);
        else
            conteiner.GainIp = Main.GetString("Lang_No", ResourceSource.UsbGsmTools);

        // Bits 5 to 7 hold the connection state. For "STAT_46" (0x46 = 0100 0110), bits 1 and 2
        // are set and the frame is 2, which is GainAns. A frame of 5 to 7 matches no case and
        // keeps the previous DalnovoState.
        DalnovoState state = (DalnovoState)GetBitFrame(source, 5, 3);

        switch (state)
        {
            case DalnovoState.NoConnect:
                conteiner.DalnovoState = Main.GetString("Lang_DalnovoStateNoConnect", ResourceSource.UsbGsmTools);
                break;
            case DalnovoState.SendRequest:
                conteiner.DalnovoState = Main.GetString("Lang_DalnovoStateWait", ResourceSource.UsbGsmTools);
                break;
            case DalnovoState.GainAns:
                conteiner.DalnovoState = Main.GetString("Lang_DalnovoStateGainAns", ResourceSource.UsbGsmTools);
                break;
            case DalnovoState.NoReg:
                // When the scope parts V0 and V1 are 2 and 6, the NoReg frame is shown with the
                // GainAns text; the scope is the one ParseScsd stored, earlier in the same reply
                // or in an earlier one.
                if (conteiner.Scope.V0 == 2 && conteiner.Scope.V1 == 6)
                {
                    conteiner.DalnovoState = Main.GetString("Lang_DalnovoStateGainAns", ResourceSource.UsbGsmTools);
                    break;
                }
                conteiner.DalnovoState = Main.GetString("Lang_DalnovoStateNoReg", ResourceSource.UsbGsmTools);
                break;
            case DalnovoState.Err:
                conteiner.DalnovoState = Main.GetString("Lang_DalnovoStateErr", ResourceSource.UsbGsmTools);
                break;
        }
    }

    /// <summary>
    /// Each check below leaves its field unchanged for a digit it has no case for, with two
    /// exceptions: GprsCheck writes "ERR", and MqttCheck treats any non-zero digit as enabled. A
    /// non-hex character throws from Convert.ToInt16.
    /// </summary>
    public void ParseExtendedState(ref Nx02ParserModel conteiner, string text)
    {
        int index = text.LastIndexOf('_');

        if (index == -1)
            index = text.IndexOf(':');

        string stat = text.Substring(index + 1);

        // Only characters 1 to 6 of the status text are read, one hex digit each, and character 0
        // is skipped. The text must have at least 7 characters or indexing throws. For
        // "MODULE_STATUS_0310362": GPRS 3 (RegDalnovo), MQTT 1 (enabled), loader 0, registration 3
        // (GainIpNb), signal 6 (-79 dBm), transceiver "2".
        GprsCheck((GprsDisc)Convert.ToInt16(stat[1].ToString(), 16), ref conteiner);
        MqttCheck((SimDisc)Convert.ToInt16(stat[2].ToString(), 16), ref conteiner);
        LoaderCheck((NbLoader)Convert.ToInt16(stat[3].ToString(), 16), ref conteiner);
        RegistrerionStateCheck((NetRegistrationStatus)Convert.ToInt16(stat[4].ToString(), 16), ref conteiner);
        NetSignalCheck((NetSignalLevel)Convert.ToInt16(stat[5].ToString(), 16), ref conteiner);

        conteiner.TransiverVers = stat[6].ToString();
    }

    /// <summary>
    /// A bare 18 to 20 character token is taken whole, and "ERR_CCID" becomes localized error text.
    /// Any other token gives the text after the last '_' or first ':', e.g. "CCID:12345" gives
    /// "12345".
    /// </summary>
    private void ParseIccid(ref Nx02ParserModel conteiner, string text)
    {
        bool isIccid = true;

        if (text.Length == 18 || text.Length == 19 || text.Length == 20)
        {
            if (isIccid)
                conteiner.CCID = text;

            return;
        }

        if (text == "ERR_CCID")
        {
            conteiner.CCID = Main.GetString("Lang_IccidErr", ResourceSource.UsbGsmTools);
            return;
        }
        int index = text.LastIndexOf('_');

        if (index == -1)
            index = text.IndexOf(':');

        conteiner.CCID = text.Substring(index + 1);
    }

    private void ParseIpv6(ref Nx02ParserModel conteiner, string text)
    {
        int index = text.LastIndexOf('_');

        if (index == -1)
            index = text.IndexOf(':');

        conteiner.Ipv6 = text.Substring(index + 1);
    }

    /// <summary>
    /// Only the text after the last 'v' goes to Scsd.CreateScsd, which is the same substring
    /// CheckScsd already accepted, while ModulVers keeps the whole token.
    /// </summary>
    private MessagingResult ParseScsd(ref Nx02ParserModel conteiner, string text)
    {
        Scsd scope = Scsd.CreateScsd(text.Substring((text.LastIndexOf('v') + 1)));

        conteiner.ModulVers = text;
        conteiner.Scope = scope;

        return GainModuleType(scope.V2.ToString(), scope.V3.ToString(), ref conteiner);
    }

    /// <summary>
    /// ParseError reads the two characters after '_' as a decimal number and casts it to this type,
    /// so "ERR_07" selects CheckSumErr; a code with no member falls to the default text.
    /// </summary>
    public enum ModulResponseErr
    {
        SmsFormatFail = 0x01,
        WrongPassword = 0x02,
        UnknownCommandHeader = 0x03,
        WrongByteCount = 0x04,

        WrongParamValue = 0x05,
        WrongCommand = 0x06,
        CheckSumErr = 0x07,
    }

    /// <summary>
    /// The code is the two characters after the first '_', parsed as decimal. A failed parse leaves
    /// 0, which has no member and gives Lang_ERRXX; for example, a bare "ERROR" token yields "ER".
    /// There must be at least two characters after the '_' or Substring throws.
    /// </summary>
    private void ParseError(ref Nx02ParserModel conteiner, string text)
    {
        int.TryParse(text.Substring(text.IndexOf('_') + 1, 2), out int error_code);

        if (error_code == (int)ModulResponseErr.WrongParamValue)
        {
            // Anything longer than "ERR_05" carries a parameter byte: "ERR_05_1A" reads hex 1A
            // after the last '_' and appends ": 26".
            if (text.Length > 6)
            {
                int index = text.LastIndexOf('_');
                byte header = Convert.ToByte(text.Substring(index + 1, 2), 16);
                conteiner.Error = Main.GetString("Lang_ERR05", ResourceSource.UsbGsmTools)[0..Main.GetString("Lang_ERR05", ResourceSource.UsbGsmTools).Length] + ": " + GetParamName(header);
                return;
            }
            conteiner.Error = Main.GetString("Lang_ERR05", ResourceSource.UsbGsmTools);
            return;
        }

        switch ((ModulResponseErr)error_code)
        {
            case ModulResponseErr.SmsFormatFail: conteiner.Error = Main.GetString("Lang_ERR01", ResourceSource.UsbGsmTools); break;
            case ModulResponseErr.WrongPassword: conteiner.Error = Main.GetString("Lang_ERR02", ResourceSource.UsbGsmTools); break;
            case ModulResponseErr.UnknownCommandHeader: conteiner.Error = Main.GetString("Lang_ERR03", ResourceSource.UsbGsmTools); break;
            case ModulResponseErr.WrongByteCount: conteiner.Error = Main.GetString("Lang_ERR04", ResourceSource.UsbGsmTools); break;
            case ModulResponseErr.WrongCommand: conteiner.Error = Main.GetString("Lang_ERR06", ResourceSource.UsbGsmTools); break;
            case ModulResponseErr.CheckSumErr: conteiner.Error = Main.GetString("Lang_ERR07", ResourceSource.UsbGsmTools); break;
            default: conteiner.Error = Main.GetString("Lang_ERRXX", ResourceSource.UsbGsmTools); break;
        }
    }

    /// <summary>
    /// Non-numeric input leaves 0 through TryParse; the method returns Success on every path, and
    /// ParseScsd passes that result on.
    /// </summary>
    private MessagingResult GainModuleType(string v2, string v3, ref Nx02ParserModel StatusDisc)
    {
        int.TryParse(v2, out int antennCount);
        int.TryParse(v3, out int band);

        return MessagingResult.Success();
    }


    /// <summary>
    /// The MQTT digit is read as a SimDisc: only 0 (Undiscover) is shown as disabled, and every
    /// other digit as enabled.
    /// </summary>
    private void MqttCheck(SimDisc numb, ref Nx02ParserModel StatusDisc)
    {
        if (numb == SimDisc.Undiscover)
        {
            StatusDisc.MQTTState = Main.GetString("Lang_Disable", ResourceSource.UsbGsmTools);
            return;
        }
        StatusDisc.MQTTState = Main.GetString("Lang_Enable", ResourceSource.UsbGsmTools);
    }

    /// <summary>
    /// Digits other than 0, A, B and C leave LoaderState as it was.
    /// </summary>
    private void LoaderCheck(NbLoader numb, ref Nx02ParserModel StatusDisc)
    {
        switch (numb)
        {
            case NbLoader.Off:
                StatusDisc.LoaderState = Main.GetString("Lang_State_Loader_0", ResourceSource.UsbGsmTools);
                break;
            case NbLoader.On:
                StatusDisc.LoaderState = Main.GetString("Lang_State_Loader_1", ResourceSource.UsbGsmTools);
                break;
            case NbLoader.Download:
                StatusDisc.LoaderState = Main.GetString("Lang_State_Loader_2", ResourceSource.UsbGsmTools);
                break;
            case NbLoader.Apply:
                StatusDisc.LoaderState = Main.GetString("Lang_State_Loader_3", ResourceSource.UsbGsmTools);
                break;
        }
    }

    /// <summary>
    /// Digits 4 to 6 and C to F have no member and set the raw text "ERR" rather than a localized
    /// string.
    /// </summary>
    private void GprsCheck(GprsDisc numb, ref Nx02ParserModel StatusDisc)
    {
        switch (numb)
        {
            case GprsDisc.Off:
                StatusDisc.GprsState = Main.GetString("Lang_Disable", ResourceSource.UsbGsmTools);
                break;
            case GprsDisc.DynamicIp:
                StatusDisc.GprsState = Main.GetString("Lang_GprsStateDynamicIP", ResourceSource.UsbGsmTools);
                break;
            case GprsDisc.TcpClientDynIp:
                StatusDisc.GprsState = Main.GetString("Lang_GprsStateTcpClient", ResourceSource.UsbGsmTools);
                break;
            case GprsDisc.RegDalnovo:
                StatusDisc.GprsState = Main.GetString("Lang_GprsStateDalnovoReg", ResourceSource.UsbGsmTools);
                break;
            case GprsDisc.StaticIp:
                StatusDisc.GprsState = Main.GetString("Lang_GprsStateStaticIp", ResourceSource.UsbGsmTools);
                break;
            case GprsDisc.TcpStaticIpOpenPort:
                StatusDisc.GprsState = Main.GetString("Lang_GprsStateTcpStatic", ResourceSource.UsbGsmTools);
                break;
            case GprsDisc.TcpStaticIpClientConnect:
                StatusDisc.GprsState = Main.GetString("Lang_GprsStateTcpStaticConnect", ResourceSource.UsbGsmTools);
                break;
            case GprsDisc.NiidConfig:
                StatusDisc.GprsState = Main.GetString("Lang_GprsStateNiddConfig", ResourceSource.UsbGsmTools);
                break;
            case GprsDisc.NiddWork:
                StatusDisc.GprsState = Main.GetString("Lang_GprsStateNiddWork", ResourceSource.UsbGsmTools);
                break;
            default:
                StatusDisc.GprsState = "ERR";
                break;
        }
    }

    /// <summary>
    /// Read from one hex digit, so D, E and F map to NetSearch, RegestrationCancel and SimNotFound;
    /// 2, 8, A, B and C have no member.
    /// </summary>
    public enum NetRegistrationStatus
    {
        NotRegistered = 0,
        RegisteredNb = 1,
        GainIpNb = 3,
        RegisteredGsm = 4,
        GainIpGsm = 5,
        RegisteredCat = 6,
        GainIpCat = 7,
        RegistredNidd = 9,
        SimNotFound = 15,
        NetSearch = 13,

        RegestrationCancel = 14
    }

    /// <summary>
    /// Digits with no case leave RegistrationState unchanged. The two Cat cases pick a variant text
    /// when Scope.V2 is 8420, reading the Model property rather than the model passed in.
    /// </summary>
    private void RegistrerionStateCheck(NetRegistrationStatus numb, ref Nx02ParserModel StatusDisc)
    {
        switch (numb)
        {
            case NetRegistrationStatus.NotRegistered:
                StatusDisc.RegistrationState = Main.GetString("Lang_NetRegStateNotReg", ResourceSource.UsbGsmTools);
                break;
            case NetRegistrationStatus.RegisteredNb:
                StatusDisc.RegistrationState = Main.GetString("Lang_State_NetRegr_1", ResourceSource.UsbGsmTools);
                break;
            case NetRegistrationStatus.GainIpNb:
                StatusDisc.RegistrationState = Main.GetString("Lang_State_NetRegr_3", ResourceSource.UsbGsmTools);
                break;
            case NetRegistrationStatus.RegistredNidd:
                StatusDisc.RegistrationState = Main.GetString("Lang_State_NetRegr_9", ResourceSource.UsbGsmTools);
                break;
            case NetRegistrationStatus.SimNotFound:
                StatusDisc.RegistrationState = Main.GetString("Lang_State_NetRegr_F", ResourceSource.UsbGsmTools);
                break;
            case NetRegistrationStatus.RegisteredGsm:
                StatusDisc.RegistrationState = Main.GetString("Lang_State_NetRegr_4", ResourceSource.UsbGsmTools);
                break;
            case NetRegistrationStatus.GainIpGsm:
                StatusDisc.RegistrationState = Main.GetString("Lang_State_NetRegr_5", ResourceSource.UsbGsmTools);
                break;
            case NetRegistrationStatus.RegisteredCat:
                if (Model.Scope.V2 == 8420)
                    StatusDisc.RegistrationState = Main.GetString("Lang_State_NetRegr_6_8420", ResourceSource.UsbGsmTools);
                else
                    StatusDisc.RegistrationState = Main.GetString("Lang_State_NetRegr_6", ResourceSource.UsbGsmTools);
                break;
            case NetRegistrationStatus.GainIpCat:
                if (Model.Scope.V2 == 8420)
                    StatusDisc.RegistrationState = Main.GetString("Lang_State_NetRegr_7_8420", ResourceSource.UsbGsmTools);
                else
                    StatusDisc.RegistrationState = Main.GetString("Lang_State_NetRegr_7", ResourceSource.UsbGsmTools);
                break;
            case NetRegistrationStatus.NetSearch:
                StatusDisc.RegistrationState = Main.GetString("Lang_State_NetRegr_D", ResourceSource.UsbGsmTools);
                break;
            case NetRegistrationStatus.RegestrationCancel:
                StatusDisc.RegistrationState = Main.GetString("Lang_State_NetRegr_E", ResourceSource.UsbGsmTools);
                break;
        }
    }

    /// <summary>
    /// Values 0 to 9 of one hex digit; the digits A to F have no member.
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
        dBm61 = 9
    }

    /// <summary>
    /// Each level maps to its own resource string, and the digits A to F leave NetSignal unchanged.
    /// </summary>
    private void NetSignalCheck(NetSignalLevel numb, ref Nx02ParserModel StatusDisc)
    {
        switch (numb)
        {
            case NetSignalLevel.dBm113:
                StatusDisc.NetSignal = Main.GetString("Lang_SignalLevel0", ResourceSource.UsbGsmTools);
                break;
            case NetSignalLevel.dBm109:
                StatusDisc.NetSignal = Main.GetString("Lang_SignalLevel1", ResourceSource.UsbGsmTools);
                break;
            case NetSignalLevel.dBm103:
                StatusDisc.NetSignal = Main.GetString("Lang_SignalLevel2", ResourceSource.UsbGsmTools);
                break;
            case NetSignalLevel.dBm97:
                StatusDisc.NetSignal = Main.GetString("Lang_SignalLevel3", ResourceSource.UsbGsmTools);
                break;
            case NetSignalLevel.dBm91:
                StatusDisc.NetSignal = Main.GetString("Lang_SignalLevel4", ResourceSource.UsbGsmTools);
                break;
            case NetSignalLevel.dBm85:
                StatusDisc.NetSignal = Main.GetString("Lang_SignalLevel5", ResourceSource.UsbGsmTools);
                break;
            case NetSignalLevel.dBm79:
                StatusDisc.NetSignal = Main.GetString("Lang_SignalLevel6", ResourceSource.UsbGsmTools);
                break;
            case NetSignalLevel.dBm73:
                StatusDisc.NetSignal = Main.GetString("Lang_SignalLevel7", ResourceSource.UsbGsmTools);
                break;
            case NetSignalLevel.dBm67:
                StatusDisc.NetSignal = Main.GetString("Lang_SignalLevel8", ResourceSource.UsbGsmTools);
                break;
            case NetSignalLevel.dBm61:
                StatusDisc.NetSignal = Main.GetString("Lang_SignalLevel9", ResourceSource.UsbGsmTools);
                break;
        }
    }


    /// <summary>
    /// Every run of whitespace, including CR and LF, becomes one space and the ends are trimmed,
    /// e.g. " OK\r\n\r\nSTAT_46 " becomes "OK STAT_46".
    /// </summary>
    private string RemoveSpace(string resp)
    {
        resp = Regex.Replace(resp, @"\s+", " ");
        resp = resp.Trim();

        return resp;
    }

    /// <summary>
    /// Accepts exactly 8 characters that are all digits or uppercase A to F; lowercase hex is
    /// rejected.
    /// </summary>
    public bool CheckIpDalnovo(string message)
    {
        bool result = true;

        if (message.Length == 8)
        {
            Regex rgx = new Regex("[^0-9A-F]");
            result = !rgx.IsMatch(message);
        }
        else
            result = false;

        return result;
    }

    /// <summary>
    /// Any token containing "ERR", such as "ERROR" or "ERR_05", counts as an error, except
    /// "ERR_CCID", which is left to CheckIccid.
    /// </summary>
    public bool ErrorCheck(string message)
    {
        bool result = true;

        if (!message.Contains("ERR") || message == "ERR_CCID")
            result = false;

        return result;
    }

    /// <summary>
    /// The underscore is required, which keeps "MODULE_STATUS_…" tokens out: "STATUS_" does not
    /// contain "STAT_".
    /// </summary>
    public bool CheckStat(string message)
    {
        bool result = true;

        if (!message.Contains("STAT_"))
            result = false;

        return result;
    }

    /// <summary>
    /// Any token containing "IP" counts unless it also contains "v6", which leaves "IPv6" tokens to
    /// CheckIpv6; both checks are case-sensitive.
    /// </summary>
    public bool CheckIp(string message)
    {
        bool result = true;

        if (!message.Contains("IP") || message.Contains("v6"))
            result = false;

        return result;
    }

    public bool CheckIpv6(string message)
    {
        bool result = true;

        if (!message.Contains("IPv6"))
            result = false;

        return result;
    }

    /// <summary>
    /// A token passes if it contains "IMEI", or if it is 15 or 16 characters long and char.IsDigit
    /// holds for every character; IsDigit also accepts non-ASCII Unicode digits.
    /// </summary>
    public bool CheckImei(string message)
    {
        bool result = true;

        if (!message.Contains("IMEI"))
        {
            if (message.Length == 15 || message.Length == 16)
            {
                if (message.ToCharArray().All(x => char.IsDigit(x)))
                    result = true;
                else
                    result = false;
            }
            else
                result = false;
        }

        return result;
    }

    /// <summary>
    /// Returns true for any token containing "CCID", including "ERR_CCID", and for an 18 to 20
    /// character token made only of ASCII letters and digits; every other token gives false.
    /// </summary>
    public bool CheckIccid(string message)
    {
        bool result = true;

        if (!message.Contains("CCID"))
        {
            if (!message.Contains("CCID"))
            {
                if (message.Length >= 18 && message.Length <= 20)
                {
                    var regex = new Regex("[^0-9A-Za-z]");

                    if (regex.IsMatch(message))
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

    public bool CheckPass(string message)
    {
        bool result = true;

        if (!message.Contains("PASS"))
            result = false;

        return result;
    }

    public bool CheckExtendedModuleState(string message)
    {
        bool result = true;

        if (!message.Contains("MODULE_STATUS"))
            result = false;

        return result;
    }

    /// <summary>
    /// A token is a version token when it has a 'v' and Scsd.CreateScsd returns non-null for the
    /// text after the last 'v'. The object built here is discarded, and ParseScsd builds it again.
    /// </summary>
    public bool CheckScsd(string message)
    {
        bool result = true;

        int index = message.LastIndexOf('v');

        if (index == -1)
        {
            result = false;
            return result;
        }

        var scope = Scsd.CreateScsd(message[(index + 1)..]);

        if (scope == null)
            result = false;

        return result;
    }

    /// <summary>
    /// pos counts from the least significant bit, so for 0x46 positions 1 and 2 are set and
    /// position 0 is not.
    /// </summary>
    public bool IsBitSet(int b, int pos)
    {
        return (b & (1 << pos)) != 0;
    }

    /// <summary>
    /// Shifts the field down and keeps its low length bits; for length 3 the mask is uint.MaxValue
    /// &gt;&gt; 29 = 7. length must be 1 to 32: with 0, C# takes the shift count of 32 modulo 32,
    /// so the mask stays all ones.
    /// </summary>
    public uint GetBitFrame(uint source, int position, int length)
    {
        return (source >> position) & ((uint.MaxValue) >> (32 - length));
    }

    /// <summary>
    /// Returns the decimal text of the byte, e.g. 0x1A gives "26".
    /// </summary>
    public string GetParamName(byte header)
    {
        return header.ToString();
    }

    /// <summary>
    /// Values of the 3-bit field that ParseStat reads from bits 5 to 7.
    /// </summary>
    public enum DalnovoState
    {
        NoConnect = 0,
        SendRequest = 1,
        GainAns = 2,
        NoReg = 3,
        Err = 4
    }

    /// <summary>
    /// Compared with a single hex digit, so 0xa and 0xb arrive as the characters 'A' and 'B'.
    /// </summary>
    public enum GprsDisc
    {
        Off = 0x00,
        DynamicIp = 0x01,
        TcpClientDynIp = 0x02,
        RegDalnovo = 0x03,
        NiidConfig = 0x07,
        NiddWork = 0x08,
        StaticIp = 0x09,
        TcpStaticIpOpenPort = 0xa,
        TcpStaticIpClientConnect = 0xb
    }

    public enum NbClientServer
    {
        Client = 0,
        Server = 1,
    }

    public enum NbLoader
    {
        Off = 0,
        On = 0x0a,
        Download = 0x0b,
        Apply = 0x0c,
    }

    public enum CsdDisc
    {
        Off = 0x00,
        On = 0x01,
        Off2 = 0x0a,
        On2 = 0x0b,
    }

    /// <summary>
    /// MqttCheck reads the MQTT digit as this type.
    /// </summary>
    public enum SimDisc
    {
        Undiscover = 0x00,
        Discover = 0x01,
    }

    public enum SimBalance
    {
        Disable = 0x00,
        EnableOrOk = 0x01,
        Fail = 0x0f,
        Empty = 0x0e,
    }

    public enum CurrentFrequerency
    {
        NotDetermine = 0x00,
        MHz900 = 0x01,
        MHz1800 = 0x02,
        B1 = 0x03,
        B3 = 0x04,
        B5 = 0x05,
        B7 = 0x06,
        B8 = 0x07,
        B20 = 0x08,
        B31 = 0x09,
        B38 = 0x0a,
        WCDMA900 = 0x0b,
        WCDMA2100 = 0x0c
    }
}
