/*
 * Turns text replies from a GSM module into display fields on a parser model. ParseResponce
 * collapses whitespace and splits the reply into tokens. For each kind of field it picks the first
 * token that the matching Check method accepts, and the matching Parse method writes localized
 * text or raw values from that token onto the model. Each reply is also kept in the model's
 * IncomingMessages and, unless it is a replay, in a per-sender dictionary, so Refresh and Update
 * can rebuild the model by replaying stored replies. The version token is parsed before the status
 * token because status decoding reads the version stored on the model.
 */
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DirectTools.Utils;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Nb02Lib.ParserReference;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.ExchangeUtil;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Parsers
{
    /// <summary>
    /// Holds one current model and the replies it was built from; callers read results through
    /// GetModel or GetParserModel and reset them with Clear.
    /// </summary>
    public class Gx042_20Parser : IParser
    {
        /// <summary>
        /// Clear replaces this object as a whole, so a reference taken earlier from GetModel keeps
        /// pointing at the old instance.
        /// </summary>
        public Gx042_20ParserModel Model { get; set; } = new();

        #region Fields

        /// <summary>
        /// Replies received outside a refresh, keyed by sender phone number, or by _DirectKey when
        /// none was given. Lists keep duplicates and arrival order, and Refresh replays them in
        /// that order.
        /// </summary>
        public Dictionary<string, List<string>> _NumbAndMessages = new();
        /// <summary>
        /// ParseResponce first collapses every whitespace run into one space, so the tokens
        /// reaching this split are separated by single spaces. Empty entries are dropped.
        /// </summary>
        private string[] StateSplitSeparator = new[] { "\r\n", " ", "  ", "\n\n", "\n\r", "\r\r" };
        /// <summary>
        /// Dictionary key for replies that came with a null or empty phone number. Refresh maps
        /// this key back to a null number, so a sender whose number is literally this text would be
        /// replayed as direct.
        /// </summary>
        public const string _DirectKey = "Direct";

        #endregion

        #region Enums

        /// <summary>
        /// Decoded from bits 5 to 7 of the status byte in ParseStat. That three-bit field ranges
        /// from 0 to 7, but only 0 to 4 have members.
        /// </summary>
        public enum DalnovoState
        {
            NoConnect,
            SendRequest,
            GainAns,
            NoReg,
            Err
        }

        /// <summary>
        /// The ordinal is the hex digit at payload position 5 in ParseExtendedState. Digits 13 to
        /// 15 match no member and leave the previous frequency text in place.
        /// </summary>
        public enum CurrentFrequerency { NotDetermine, MHz900, MHz1800, B1, B3, B5, B7, B8, B20, B31, B38, WCDMA900, WCDMA2100 }

        /// <summary>
        /// Taken from the single hex digit at payload position 1, so only 0 to 15 can occur. The
        /// values 10, 11 and 15 arrive as the digits A, B and F.
        /// </summary>
        public enum GprsDisc
        {
            Off = 0,
            DynamicIp = 1,
            TcpClientDynIp = 2,
            RegDalnovo = 3,
            StaticIp = 10,
            TcpStaticIp = 11,
            GprsMiss = 15,
        }

        /// <summary>
        /// Numbered from 1 and matched against the two decimal digits after the first underscore of
        /// an error token. Value 5 takes its own branch in ParseError.
        /// </summary>
        public enum ModulResponseErr
        {
            SmsFormatFail = 1,
            WrongPassword,
            UnknownCommandHeader,
            WrongByteCount,
            WrongParamValue,
            WrongCommand,
            CheckSumErr
        }

        /// <summary>
        /// Read from the hex digit at payload position 4. Values 6 to 14 match no member and leave
        /// the previous registration text unchanged.
        /// </summary>
        public enum NetRegistrationStatus
        {
            NotRegistered = 0,
            Registered,
            NetSearch,
            RegistrationRefused,
            UnknownErr,
            ReistrationRouming,
            SimNotFoundOrPin = 15,
        }

        /// <summary>
        /// The ordinal, 0 to 9, comes from the hex digit at payload position 6. Digits A to F match
        /// no member and leave the previous signal text.
        /// </summary>
        public enum NetSignalLevel { dBm113, dBm109, dBm103, dBm97, dBm91, dBm85, dBm79, dBm73, dBm67, dBm61 };

        /// <summary>
        /// SimCheck treats any nonzero digit as Discover, not only 1.
        /// </summary>
        public enum SimDisc { Undiscover = 0, Discover = 1 }

        #endregion

        /// <summary>
        /// Passing false keeps the recorded replies, so a following Refresh can rebuild the fresh
        /// model from them.
        /// </summary>
        public void Clear(bool clearInboundMessages = true)
        {
            Model = new();
            if (clearInboundMessages)
                _NumbAndMessages.Clear();
        }

        public Gx042_20ParserModel GetModel()
        {
            return Model;
        }

        /// <summary>
        /// Returns the same instance as GetModel, typed as the base model.
        /// </summary>
        public ParserModelBase GetParserModel()
        {
            return Model;
        }

        /// <summary>
        /// Passes refresh as true so replayed replies are not recorded a second time. This also
        /// keeps the dictionary unchanged while it is being enumerated.
        /// </summary>
        public void Refresh()
        {
            foreach (var numb in _NumbAndMessages)
            {
                foreach (var str in numb.Value)
                {
                    if (numb.Key == Gx042_20Parser._DirectKey)
                        ParseResponce(str, null, true);
                    else
                        ParseResponce(str, numb.Key, true);
                }
            }
        }

        /// <summary>
        /// Returns success at once, without storing the reply, when the reply contains both OK and
        /// ERROR anywhere. Otherwise each Check method picks at most one token, the first it
        /// accepts, so a second token of the same kind in one reply is ignored. The result is an
        /// error carrying the localized text when an error token was found. If not, it is success,
        /// unless the version token asks for a module packet first.
        /// </summary>
        public MessagingResult ParseResponce(string message, string phoneNumb, bool refresh = false)
        {
            if (message.Contains("OK") && message.Contains("ERROR"))
                return MessagingResult.Success();

            MessagingResult.Success();
            message = RemoveSpace(message);
            // Example: IMEI_861234567890123 followed by STAT_64 splits into two tokens. The first
            // goes to ParseImei and yields the number after the underscore, and the second goes to
            // ParseStat.
            var msgTxts = message.Split(StateSplitSeparator, StringSplitOptions.RemoveEmptyEntries).ToList();
            var model = Model;
            // The comparison runs on the whitespace-normalized text, so replies that differ only
            // in spacing are stored once here. _NumbAndMessages below stores every occurrence.
            if (!model.IncomingMessages.Contains(message))
                model.IncomingMessages.Add(message);

            // Each search scans all tokens on its own, so one token can feed several fields. For
            // example, an eight-digit token such as 12345678 is read as a Dalnovo address, and a
            // token containing both IP and ERR feeds both ParseIp and ParseError.
            var ipAddresDalnovo = msgTxts.FirstOrDefault((string x) => CheckIpDalnovo(x));
            var errStr = msgTxts.FirstOrDefault((string x) => ErrorCheck(x));
            var stateStr = msgTxts.FirstOrDefault((string x) => CheckStat(x));
            var ipAddresModul = msgTxts.FirstOrDefault((string x) => CheckIp(x));
            var ipv6 = msgTxts.FirstOrDefault((string x) => CheckIpv6(x));
            var imei = msgTxts.FirstOrDefault((string x) => CheckImei(x));
            var iccid = msgTxts.FirstOrDefault((string x) => CheckIccid(x));
            var pass = msgTxts.FirstOrDefault((string x) => CheckPass(x));
            var extSt = msgTxts.FirstOrDefault((string x) => CheckExtendedModuleState(x));
            var scsd = msgTxts.FirstOrDefault((string x) => CheckScsd(x));

            // Runs before the status token because ParseStat reads Scope, which ParseScsd sets. On
            // the early return, the remaining tokens of this reply are not parsed and the reply is
            // not recorded in _NumbAndMessages.
            if (!string.IsNullOrEmpty(scsd))
            {
                var res = ParseScsd(ref model, scsd);
                if (res.Result == Results.ReqModulPacket)
                    return res;
            }

            if (!string.IsNullOrEmpty(ipAddresDalnovo))
                ParseIpDalnovo(ref model, ipAddresDalnovo);

            // Error is cleared when the reply has no error token, so it always describes only the
            // latest reply.
            if (!string.IsNullOrEmpty(errStr))
                ParseError(ref model, errStr);
            else
                model.Error = string.Empty;

            if (!string.IsNullOrEmpty(ipAddresModul))
                ParseIp(ref model, ipAddresModul);

            if (!string.IsNullOrEmpty(stateStr))
                ParseStat(ref model, stateStr);

            if (!string.IsNullOrEmpty(imei))
                ParseImei(ref model, imei);

            if (!string.IsNullOrEmpty(iccid))
                ParseIccid(ref model, iccid);

            if (!string.IsNullOrEmpty(extSt))
                ParseExtendedState(ref model, extSt);

            if (!string.IsNullOrEmpty(ipv6))
                ParseIpv6(ref model, ipv6);

            // Replays from Refresh skip this step, so the stored lists do not grow. Update passes
            // false, so each of its replays is added again under the direct key.
            if (!refresh)
            {
                if (string.IsNullOrEmpty(phoneNumb))
                {
                    if (_NumbAndMessages.ContainsKey(Gx042_20Parser._DirectKey))
                        _NumbAndMessages[Gx042_20Parser._DirectKey].Add(message);
                    else
                        _NumbAndMessages.Add(Gx042_20Parser._DirectKey, new List<string>() { message });
                }
                else
                {
                    if (_NumbAndMessages.ContainsKey(phoneNumb))
                        _NumbAndMessages[phoneNumb].Add(message);
                    else
                        _NumbAndMessages.Add(phoneNumb, new List<string>() { message });
                }
            }

            if (!string.IsNullOrEmpty(model.Error))
                return MessagingResult.Error(model.Error);

            return MessagingResult.Success();
        }

        /// <summary>
        /// Replays the model's own stored replies as direct ones. They are already normalized, so
        /// the Contains check in ParseResponce matches and nothing is added to the list being
        /// enumerated.
        /// </summary>
        public void Update()
        {
            foreach (var m in Model.IncomingMessages)
                ParseResponce(m, null);
        }

        /// <summary>
        /// Collapses any run of whitespace, CR and LF included, into one space and trims both ends.
        /// For example, A, then CR LF and two spaces, then B, becomes A B.
        /// </summary>
        private string RemoveSpace(string resp)
        {
            return Regex.Replace(resp, @"\s+", " ").Trim();
        }

        #region Auto parsing

        /// <summary>
        /// Accepts exactly eight hex digits in uppercase; lowercase letters fail the character
        /// class.
        /// </summary>
        public bool CheckIpDalnovo(string message)
        {
            if (message.Length != 8)
                return false;

            var reg = new Regex("[^0-9A-F]");
            if (reg.IsMatch(message))
                return false;
            else
                return true;
        }

        /// <summary>
        /// Any token containing ERR counts, except exactly ERR_CCID. CheckIccid accepts that token
        /// instead, and ParseIccid turns it into ICCID error text.
        /// </summary>
        public bool ErrorCheck(string message)
        {
            if (!message.Contains("ERR") || message == "ERR_CCID")
                return false;
            else
                return true;
        }

        public bool CheckStat(string message)
        {
            if (!message.Contains("STAT_"))
                return false;
            else
                return true;
        }

        /// <summary>
        /// Tokens containing v6 are excluded so that an IPv6 token is left for CheckIpv6. Any other
        /// token containing IP matches, wherever IP appears in it.
        /// </summary>
        public bool CheckIp(string message)
        {
            if (!message.Contains("IP") || message.Contains("v6"))
                return false;
            else
                return true;
        }

        public bool CheckIpv6(string message)
        {
            if (!message.Contains("IPv6"))
                return false;
            else
                return true;
        }

        /// <summary>
        /// Accepts a token containing IMEI, or a bare token of 15 or 16 digits. char.IsDigit also
        /// accepts Unicode decimal digits outside ASCII.
        /// </summary>
        public bool CheckImei(string message)
        {
            if (!message.Contains("IMEI"))
            {
                if (message.Length == 15 || message.Length == 16)
                {
                    var digits = message.ToCharArray().All(x => char.IsDigit(x));
                    if (!digits)
                        return false;
                    else
                        return true;
                }
                else
                    return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Accepts a token containing CCID, or a token of 18 to 20 ASCII letters and digits with no
        /// separators.
        /// </summary>
        public bool CheckIccid(string message)
        {
            if (!message.Contains("CCID"))
            {
                if (message.Length >= 18 && message.Length <= 20)
                {
                    var reg = new Regex("[^0-9A-Za-z]");
                    if (reg.IsMatch(message))
                        return false;
                }
                else
                    return false;
            }

            return true;
        }

        public bool CheckPass(string message)
        {
            if (!message.Contains("PASS"))
                return false;
            return true;
        }

        public bool CheckExtendedModuleState(string message)
        {
            if (!message.Contains("MODULE_STATUS"))
                return false;
            return true;
        }

        /// <summary>
        /// Takes the text after the last lowercase v and asks Scsd.CreateScsd to build a version
        /// object. A null result means the token is not a version. ParseScsd repeats the same
        /// extraction.
        /// </summary>
        public bool CheckScsd(string message)
        {
            var n = message.LastIndexOf('v');
            if (n == -1)
                return false;
            var scsd = Scsd.CreateScsd(message.Substring(n + 1));
            if (scsd == null)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Example: b = 0x06 (binary 110) gives true for positions 1 and 2 and false for position
        /// 0.
        /// </summary>
        public bool IsBitSet(int b, int pos)
        {
            return (b & (1 << pos)) != 0;
        }

        /// <summary>
        /// Shifts the field down and masks its low length bits; 32 - length binds tighter than the
        /// shift. Example: source 0x64, position 5, length 3 gives 0x64 &gt;&gt; 5 = 3, and masking
        /// with 0x7 keeps 3. Length 0 yields the full mask rather than none, because C# uses only
        /// the low five bits of a uint shift count.
        /// </summary>
        public uint GetBitFrame(uint source, int position, int length)
        {
            return (uint)((source >> position) & (uint.MaxValue >> 32 - length));
        }

        #endregion

        #region Headers

        /// <summary>
        /// ModulVers keeps the whole token, prefix included. Scope holds the parsed object, which
        /// ParseStat reads later.
        /// </summary>
        private MessagingResult ParseScsd(ref Gx042_20ParserModel conteiner, string text)
        {
            var scsd = Scsd.CreateScsd(text.Substring(text.LastIndexOf('v') + 1));

            conteiner.ModulVers = text;
            conteiner.Scope = scsd;
            return GainModuleType(scsd.V2.ToString(), scsd.V3.ToString(), ref conteiner);
        }

        /// <summary>
        /// Converts each pair of hex digits to a decimal octet, so C0A80001 becomes 192.168.0.1.
        /// </summary>
        private void ParseIpDalnovo(ref Gx042_20ParserModel conteiner, string text)
        {
            var sb = new StringBuilder();
            sb.Append(Convert.ToByte(text.Substring(0, 2), 16).ToString());
            sb.Append('.');
            sb.Append(Convert.ToByte(text.Substring(2, 2), 16).ToString());
            sb.Append('.');
            sb.Append(Convert.ToByte(text.Substring(4, 2), 16).ToString());
            sb.Append('.');
            sb.Append(Convert.ToByte(text.Substring(6, 2), 16).ToString());
            conteiner.IpDalnovo = sb.ToString();
        }

        private void ParseError(ref Gx042_20ParserModel conteiner, string text)
        {
            // Reads the two characters after the first underscore as a decimal number. A failed
            // parse leaves 0, which falls to the default text. Example: ERR_03 gives 3,
            // UnknownCommandHeader. A token with no underscore, such as ERROR, is read from index
            // 0, gives ER, and also ends in the default.
            int.TryParse(text.Substring(text.IndexOf('_') + 1, 2), out var errNumb);
            if (errNumb == ((int)Gx042_20Parser.ModulResponseErr.WrongParamValue))
            {
                // Longer tokens carry a parameter byte. For ERR_05_1A, the two characters 1A after
                // the last underscore are read as hex 26, giving the ERR05 text followed by a
                // colon and 26.
                if (text.Length > 6)
                {
                    var lastSymbolIndex = text.LastIndexOf('_');
                    var numb = Convert.ToByte(text.Substring(lastSymbolIndex + 1, 2), 16);
                    conteiner.Error = Main.GetString("Lang_ERR05", ResourceSource.UsbGsmTools).Substring(0, Main.GetString("Lang_ERR05", ResourceSource.UsbGsmTools).Length) + ": " + GetParamName(numb);
                }
                else
                    conteiner.Error = Main.GetString("Lang_ERR05", ResourceSource.UsbGsmTools);
                return;
            }

            switch ((Gx042_20Parser.ModulResponseErr)errNumb)
            {
                case Gx042_20Parser.ModulResponseErr.SmsFormatFail:
                    conteiner.Error = Main.GetString("Lang_ERR01", ResourceSource.UsbGsmTools);
                    break;
                case Gx042_20Parser.ModulResponseErr.WrongPassword:
                    conteiner.Error = Main.GetString("Lang_ERR02", ResourceSource.UsbGsmTools);
                    break;
                case Gx042_20Parser.ModulResponseErr.UnknownCommandHeader:
                    conteiner.Error = Main.GetString("Lang_ERR03", ResourceSource.UsbGsmTools);
                    break;
                case Gx042_20Parser.ModulResponseErr.WrongByteCount:
                    conteiner.Error = Main.GetString("Lang_ERR04", ResourceSource.UsbGsmTools);
                    break;
                case Gx042_20Parser.ModulResponseErr.WrongCommand:
                    conteiner.Error = Main.GetString("Lang_ERR06", ResourceSource.UsbGsmTools);
                    break;
                case Gx042_20Parser.ModulResponseErr.CheckSumErr:
                    conteiner.Error = Main.GetString("Lang_ERR07", ResourceSource.UsbGsmTools);
                    break;
                default:
                    conteiner.Error = Main.GetString("Lang_ERRXX", ResourceSource.UsbGsmTools);
                    break;
            }
        }

        private void ParseIp(ref Gx042_20ParserModel conteiner, string text)
        {
            var n = text.LastIndexOf('_');
            if (n == -1)
                n = text.IndexOf(':');
            conteiner.Ip = text.Substring(n + 1);
        }

        private void ParseStat(ref Gx042_20ParserModel conteiner, string text)
        {
            var n = text.LastIndexOf('_');
            if (n == -1)
                n = text.IndexOf(':');

            // The value is one hex byte. Example STAT_64: 0x64 is binary 01100100. Bit 1 is clear
            // (Ethernet No), bit 2 is set (GainIp Yes), and bits 5 to 7 give 3, NoReg. Values
            // above FF and text that is not hex throw.
            var scenState = Convert.ToByte(text.Substring(n + 1), 16);
            if (IsBitSet(scenState, 1))
                conteiner.EthernetMode = Main.GetString("Lang_Yes", ResourceSource.UsbGsmTools);
            else
                conteiner.EthernetMode = Main.GetString("Lang_No", ResourceSource.UsbGsmTools);

            if (IsBitSet(scenState, 2))
                conteiner.GainIp = Main.GetString("Lang_Yes", ResourceSource.UsbGsmTools);
            else
                conteiner.GainIp = Main.GetString("Lang_No", ResourceSource.UsbGsmTools);

            // Values 5 to 7 match no member, and the previous DalnovoState text is kept.
            switch ((Gx042_20Parser.DalnovoState)GetBitFrame(scenState, 5, 3))
            {
                case Gx042_20Parser.DalnovoState.NoConnect:
                    conteiner.DalnovoState = Main.GetString("Lang_DalnovoStateNoConnect", ResourceSource.UsbGsmTools);
                    break;
                case Gx042_20Parser.DalnovoState.SendRequest:
                    conteiner.DalnovoState = Main.GetString("Lang_DalnovoStateWait", ResourceSource.UsbGsmTools);
                    break;
                case Gx042_20Parser.DalnovoState.GainAns:
                    conteiner.DalnovoState = Main.GetString("Lang_DalnovoStateGainAns", ResourceSource.UsbGsmTools);
                    break;
                case Gx042_20Parser.DalnovoState.NoReg:
                    // When the stored version has V0 equal to 2 and V1 equal to 6, a NoReg state
                    // is shown with the answer-received text instead.
                    if (conteiner.Scope.V0 == 2 && conteiner.Scope.V1 == 6)
                        conteiner.DalnovoState = Main.GetString("Lang_DalnovoStateGainAns", ResourceSource.UsbGsmTools);
                    else
                        conteiner.DalnovoState = Main.GetString("Lang_DalnovoStateNoReg", ResourceSource.UsbGsmTools);
                    break;
                case Gx042_20Parser.DalnovoState.Err:
                    conteiner.DalnovoState = Main.GetString("Lang_DalnovoStateErr", ResourceSource.UsbGsmTools);
                    break;
                default:
                    break;
            }
        }

        private void ParseImei(ref Gx042_20ParserModel conteiner, string text)
        {
            // Any token of exactly 15 or 16 characters is taken whole, which covers the bare
            // number that CheckImei accepts. Otherwise the value follows the last underscore or
            // the first colon.
            if (text.Length == 15 || text.Length == 16)
            {
                conteiner.Imei = text;
                return;
            }

            var n = text.LastIndexOf('_');
            if (n == -1)
                n = text.IndexOf(':');
            conteiner.Imei = text.Substring(n + 1);
        }

        private void ParseIccid(ref Gx042_20ParserModel conteiner, string text)
        {
            var isIccid = true;

            // A token of 18 to 20 characters is stored whole, which matches the bare form that
            // CheckIccid accepts.
            if (text.Length == 18 || text.Length == 19 || text.Length == 20)
            {
                if (isIccid)
                    conteiner.CCID = text;
            }
            else
            {
                // ERR_CCID reaches this point because ErrorCheck excludes it, and it becomes
                // localized text in place of a number.
                if (text == "ERR_CCID")
                {
                    conteiner.CCID = Main.GetString("Lang_IccidErr", ResourceSource.UsbGsmTools);
                    return;
                }

                var n = text.LastIndexOf('_');
                if (n == -1)
                    n = text.IndexOf(':');
                conteiner.CCID = text.Substring(n + 1);
            }
        }

        private void ParseIpv6(ref Gx042_20ParserModel conteiner, string text)
        {
            // The fallback uses the first colon, not the last, which keeps the address intact:
            // IPv6:fe80::1 yields fe80::1. When an underscore is present, the part after the last
            // underscore is taken instead.
            var n = text.LastIndexOf('_');
            if (n == -1)
                n = text.IndexOf(':');
            conteiner.Ipv6 = text.Substring(n + 1);
        }

        public void ParseExtendedState(ref Gx042_20ParserModel conteiner, string text)
        {
            var n = text.LastIndexOf('_');
            if (n == -1)
                n = text.IndexOf(':');
            // The payload is read as single hex digits by position: 0 is SIM, 1 is GPRS mode, 4 is
            // registration, 5 is frequency and 6 is signal. Positions 2 and 3 are not read, and
            // fewer than seven characters throws. Example payload 1100163: SIM discovered,
            // DynamicIp, Registered, B7, dBm97.
            var chars = text.Substring(n + 1);

            var simState = Convert.ToInt16(chars[0].ToString(), 16);
            SimCheck((SimDisc)simState, ref conteiner);

            var frequency = Convert.ToInt16(chars[5].ToString(), 16);
            CurrentFreqCheck((CurrentFrequerency)frequency, ref conteiner);

            var gates = Convert.ToInt16(chars[1].ToString(), 16);
            GprsCheck((GprsDisc)gates, ref conteiner);

            var registerState = Convert.ToInt16(chars[4].ToString(), 16);
            RegistrerionStateCheck((NetRegistrationStatus)registerState, ref conteiner);

            var netSignalLevel = Convert.ToInt16(chars[6].ToString(), 16);
            NetSignalCheck((NetSignalLevel)netSignalLevel, ref conteiner);
        }

        /// <summary>
        /// Zero maps to the undiscovered text and every other value to the discovered text.
        /// </summary>
        private void SimCheck(SimDisc numb, ref Gx042_20ParserModel StatusDisc)
        {
            if (numb == SimDisc.Undiscover)
                StatusDisc.CsdState = Main.GetString("Lang_SimUndiscover", ResourceSource.UsbGsmTools);
            else
                StatusDisc.CsdState = Main.GetString("Lang_SimDiscover", ResourceSource.UsbGsmTools);
            return;
        }

        /// <summary>
        /// Values with no matching case leave CurrentFreq as it was.
        /// </summary>
        private void CurrentFreqCheck(CurrentFrequerency numb, ref Gx042_20ParserModel StatusDisc)
        {
            switch (numb)
            {
                case CurrentFrequerency.NotDetermine:
                    StatusDisc.CurrentFreq = Main.GetString("Lang_FrequState0", ResourceSource.UsbGsmTools);
                    break;
                case CurrentFrequerency.MHz900:
                    StatusDisc.CurrentFreq = Main.GetString("Lang_FrequState2", ResourceSource.UsbGsmTools);
                    break;
                case CurrentFrequerency.MHz1800:
                    StatusDisc.CurrentFreq = Main.GetString("Lang_FrequState3", ResourceSource.UsbGsmTools);
                    break;
                case CurrentFrequerency.B1:
                    StatusDisc.CurrentFreq = Main.GetString("Lang_FrequBand1", ResourceSource.UsbGsmTools);
                    break;
                case CurrentFrequerency.B3:
                    StatusDisc.CurrentFreq = Main.GetString("Lang_FrequBand3", ResourceSource.UsbGsmTools);
                    break;
                case CurrentFrequerency.B5:
                    StatusDisc.CurrentFreq = Main.GetString("Lang_FrequBand5", ResourceSource.UsbGsmTools);
                    break;
                case CurrentFrequerency.B7:
                    StatusDisc.CurrentFreq = Main.GetString("Lang_FrequBand7", ResourceSource.UsbGsmTools);
                    break;
                case CurrentFrequerency.B8:
                    StatusDisc.CurrentFreq = Main.GetString("Lang_FrequBand8", ResourceSource.UsbGsmTools);
                    break;
                case CurrentFrequerency.B20:
                    StatusDisc.CurrentFreq = Main.GetString("Lang_FrequBand20", ResourceSource.UsbGsmTools);
                    break;
                case CurrentFrequerency.B31:
                    StatusDisc.CurrentFreq = Main.GetString("Lang_FrequBand31", ResourceSource.UsbGsmTools);
                    break;
                case CurrentFrequerency.B38:
                    StatusDisc.CurrentFreq = Main.GetString("Lang_FrequBand38", ResourceSource.UsbGsmTools);
                    break;
                case CurrentFrequerency.WCDMA900:
                    StatusDisc.CurrentFreq = Main.GetString("Lang_FrequBandWCDMA900", ResourceSource.UsbGsmTools);
                    break;
                case CurrentFrequerency.WCDMA2100:
                    StatusDisc.CurrentFreq = Main.GetString("Lang_FrequBandWCDMA2100", ResourceSource.UsbGsmTools);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Unlike the other mappers, a value with no matching case overwrites GprsState with the
        /// literal ERR instead of keeping the old text. The digits 4 to 9, 12, 13 and 14 land
        /// there.
        /// </summary>
        private void GprsCheck(GprsDisc numb, ref Gx042_20ParserModel StatusDisc)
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
                case GprsDisc.TcpStaticIp:
                    StatusDisc.GprsState = Main.GetString("Lang_GprsStateTcpStatic", ResourceSource.UsbGsmTools);
                    break;
                case GprsDisc.GprsMiss:
                    StatusDisc.GprsState = Main.GetString("Lang_GprsStateMiss", ResourceSource.UsbGsmTools);
                    break;
                default:
                    StatusDisc.GprsState = "ERR";
                    break;
            }
        }

        private void RegistrerionStateCheck(NetRegistrationStatus numb, ref Gx042_20ParserModel StatusDisc)
        {
            switch (numb)
            {
                case NetRegistrationStatus.NotRegistered:
                    StatusDisc.RegistrationState = Main.GetString("Lang_NetRegStateNotReg", ResourceSource.UsbGsmTools);
                    break;
                case NetRegistrationStatus.Registered:
                    StatusDisc.RegistrationState = Main.GetString("Lang_NetRegStateReg", ResourceSource.UsbGsmTools);
                    break;
                case NetRegistrationStatus.NetSearch:
                    StatusDisc.RegistrationState = Main.GetString("Lang_NetRegStateSearchNet", ResourceSource.UsbGsmTools);
                    break;
                case NetRegistrationStatus.RegistrationRefused:
                    StatusDisc.RegistrationState = Main.GetString("Lang_NetRegStateRefused", ResourceSource.UsbGsmTools);
                    break;
                case NetRegistrationStatus.UnknownErr:
                    StatusDisc.RegistrationState = Main.GetString("Lang_NetRegStateUnknownErr", ResourceSource.UsbGsmTools);
                    break;
                case NetRegistrationStatus.ReistrationRouming:
                    StatusDisc.RegistrationState = Main.GetString("Lang_NetRegStateRouming", ResourceSource.UsbGsmTools);
                    break;
                case NetRegistrationStatus.SimNotFoundOrPin:
                    StatusDisc.RegistrationState = Main.GetString("Lang_NetRegStateNoSim", ResourceSource.UsbGsmTools);
                    break;
                default:
                    break;
            }
        }

        private void NetSignalCheck(NetSignalLevel numb, ref Gx042_20ParserModel StatusDisc)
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
                default:
                    break;
            }
        }

        /// <summary>
        /// Parses both strings to integers, with 0 when parsing fails, and returns success for
        /// every input; nothing is written to the model here.
        /// </summary>
        private MessagingResult GainModuleType(string v2, string v3, ref Gx042_20ParserModel StatusDisc)
        {
            int.TryParse(v2, out var v2Index);
            int.TryParse(v3, out var v3Index);
            return MessagingResult.Success();
        }

        #endregion

        /// <summary>
        /// Renders the byte as a decimal string, so 0x1A gives 26.
        /// </summary>
        public string GetParamName(byte header)
        {
            return header.ToString();
        }
    }
}
