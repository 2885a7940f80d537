/*
 * Turns text replies from a GSM module into display strings on a Gx04ParserModel. ParseResponce
 * collapses whitespace and splits the reply into tokens. For each kind of field, it takes the
 * first token that the matching Check predicate accepts and passes it to a Parse method, which
 * writes resource strings into Model; the Check...(enum) helpers decode single hex digits and bits
 * through the nested enums. Each reply is also recorded in _NumbAndMessages under its phone number
 * or the Direct key, so Refresh can replay them into a fresh model after Clear(false), while
 * Update re-parses Model.IncomingMessages. Model and _NumbAndMessages are the shared state, and
 * the returned result reports only the Error field.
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
    /// Every parse writes into the one Model instance. A field from an earlier message stays until
    /// a later message overwrites it or Clear replaces the model; Error is the only field reset on
    /// each parse.
    /// </summary>
    public class Gx04Parser : IParser
    {
        /// <summary>
        /// GetModel and GetParserModel return this same instance. Clear replaces it as a whole.
        /// </summary>
        public Gx04ParserModel Model { get; set; } = new();

        /// <summary>
        /// ParseResponce applies these only after RemoveSpace has turned every whitespace run into
        /// one space, so in practice tokens are split on single spaces. RemoveEmptyEntries drops
        /// empty pieces.
        /// </summary>
        private string[] StateSplitSeparator = new[] { "\r\n", " ", "  ", "\n\n", "\n\r", "\r\r" };
        /// <summary>
        /// Keyed by phone number, or by _DirectKey when no number is given. Each list holds
        /// whitespace-normalized messages in arrival order and, unlike Model.IncomingMessages,
        /// keeps duplicates.
        /// </summary>
        public Dictionary<string, List<string>> _NumbAndMessages = new();
        /// <summary>
        /// Key under which messages with a null or empty phone number are stored; Refresh turns it
        /// back into a null number.
        /// </summary>
        private const string _DirectKey = "Direct";
        private int count;
        /// <summary>
        /// Always replaces Model with a new instance. With clearInboundMessages set to false the
        /// stored messages are kept, so a following Refresh can rebuild the new model from them.
        /// </summary>
        public void Clear(bool clearInboundMessages = true)
        {
            Model = new Gx04ParserModel();
            if (clearInboundMessages)
            {
                _NumbAndMessages.Clear();
            }
        }
        public Gx04ParserModel GetModel()
        {
            return Model;
        }

        /// <summary>
        /// Обновление frontend'a
        /// </summary>
        public void Refresh()
        {
            // Replays with refresh set to true, so nothing is added to _NumbAndMessages while it
            // is being enumerated. After Clear(false) this rebuilds Model, including its
            // IncomingMessages, from the stored messages.
            foreach (var numbMessage in _NumbAndMessages)
            {
                foreach (var message in numbMessage.Value)
                {
                    if (numbMessage.Key == _DirectKey)
                    {
                        ParseResponce(message, null, true);
                    }
                    else
                    {
                        ParseResponce(message, numbMessage.Key, true);
                    }
                }
            }
        }
        /// <summary>
        /// Returns the same instance as GetModel, typed as ParserModelBase.
        /// </summary>
        public ParserModelBase GetParserModel()
        {
            return Model;
        }
        /// <summary>
        /// phoneNumb only chooses the storage key and refresh only suppresses storing; neither
        /// changes how the text is parsed. Returns Error carrying the model's error text when an
        /// error token was found, otherwise Success.
        /// </summary>
        public MessagingResult ParseResponce(string message, string? phoneNumb, bool refresh = false)
        {
            // A message containing both OK and ERROR counts as success at once. It is not parsed,
            // not added to IncomingMessages and not stored per number.
            if (message.Contains("OK") && message.Contains("ERROR"))
            {
                return MessagingResult.Success(null);
            }
            var returnResult = MessagingResult.Success(null);
            message = RemoveSpace(message);
            // Example: "OK\r\n IMEI:123  STAT_48" is first normalized to "OK IMEI:123 STAT_48" and
            // then gives three tokens.
            List<string> textArray = message.Split(StateSplitSeparator, StringSplitOptions.RemoveEmptyEntries).ToList();
            var StatusDisc = Model;
            // The check runs after normalization, so the same text with different whitespace is
            // recorded only once.
            if (!StatusDisc.IncomingMessages.Contains(message))
            {
                StatusDisc.IncomingMessages.Add(message);
            }
            // Only the first token accepted by each predicate is used. A kind with no match gives
            // null, and its parse step below is skipped.
            string IpDalnovo = textArray.FirstOrDefault(x => CheckIpDalnovo(x))!;
            string Error = textArray.FirstOrDefault(x => ErrorCheck(x))!;
            string Stat = textArray.FirstOrDefault(x => CheckStat(x))!;
            string Ip = textArray.FirstOrDefault(x => CheckIp(x))!;
            string IPv6 = textArray.FirstOrDefault(x => CheckIpv6(x))!;
            string Imei = textArray.FirstOrDefault(x => CheckImei(x))!;
            string Iccid = textArray.FirstOrDefault(x => CheckIccid(x))!;
            string Pass = textArray.FirstOrDefault(x => CheckPass(x))!;
            string ExtendedState = textArray.FirstOrDefault(x => CheckExtendedModuleState(x))!;
            string Scsd = textArray.FirstOrDefault(x => CheckScsd(x))!;
            // Scsd is parsed first. A NotImplemented result returns at once, before any other
            // field is set and before the message is stored per number.
            if (!string.IsNullOrEmpty(Scsd))
            {
                var result = ParseScsd(ref StatusDisc, Scsd);
                if (result.Result == Results.NotImplemented)
                {
                    return result;
                }
            }

            if (!string.IsNullOrEmpty(IpDalnovo))
            {
                ParseIpDalnovo(ref StatusDisc, IpDalnovo);
            }
            // Error is reset to empty when the message has no error token, so an earlier error
            // does not leak into a later result. Other fields keep their old values when their
            // token is absent.
            if (!string.IsNullOrEmpty(Error))
            {
                ParseError(ref StatusDisc, Error);
            }
            else
            {
                StatusDisc.Error = string.Empty;
            }
            if (!string.IsNullOrEmpty(Ip))
            {
                ParseIp(ref StatusDisc, Ip);
            }
            if (!string.IsNullOrEmpty(Stat))
            {
                ParseStat(ref StatusDisc, Stat);
            }
            if (!string.IsNullOrEmpty(Imei))
            {
                ParseImei(ref StatusDisc, Imei);
            }
            if (!string.IsNullOrEmpty(Iccid))
            {
                ParseIccid(ref StatusDisc, Iccid);
            }
            if (!string.IsNullOrEmpty(ExtendedState))
            {
                ParseExtendedState(ref StatusDisc, ExtendedState);
            }
            if (!string.IsNullOrEmpty(IPv6))
            {
                ParseIpv6(ref StatusDisc, IPv6);
            }
            // Replays from Refresh skip storing. Update passes false, so each message it replays
            // is appended to the Direct list again.
            if (!refresh)
            {
                if (string.IsNullOrEmpty(phoneNumb))
                {
                    if (_NumbAndMessages.ContainsKey(_DirectKey))
                    {
                        _NumbAndMessages[_DirectKey].Add(message);
                    }
                    else
                    {
                        _NumbAndMessages.Add(_DirectKey, [message]);
                    }
                }
                else if (_NumbAndMessages.ContainsKey(phoneNumb))
                {
                    _NumbAndMessages[phoneNumb].Add(message);
                }
                else
                {
                    _NumbAndMessages.Add(phoneNumb, [message]);
                }
            }
            // The result reflects only Error; every other decoded value is read from Model.
            if (!string.IsNullOrEmpty(StatusDisc.Error))
            {
                return MessagingResult.Error(StatusDisc.Error);
            }

            return MessagingResult.Success(null);
        }

        /// <summary>
        /// Re-parses every message in Model.IncomingMessages. Those are already normalized, so
        /// ParseResponce finds them present and adds nothing to the list being enumerated.
        /// </summary>
        public void Update()
        {
            foreach (var message in Model.IncomingMessages)
            {
                ParseResponce(message, null, false);
            }
        }
        #region Constants

        #region Discover SIM Options

        /// <summary>
        /// Read from the first hex digit of the MODULE_STATUS value. SimCheck treats any nonzero
        /// digit as Discover.
        /// </summary>
        public enum SimDisc
        {
            Undiscover = 0x00,
            Discover = 0x01,
        }

        #endregion Discover SIM Options

        #region GPRS Register Status Options

        /// <summary>
        /// Values come from one hex digit. Digits 4 to 9 and C to E have no member and fall to the
        /// default branch of GprsCheck.
        /// </summary>
        public enum GprsDisc
        {
            Off = 0x00,
            DynamicIp = 0x01,
            TcpClientDynIp = 0x02,
            RegDalnovo = 0x03,
            StaticIp = 0x0A,
            TcpStaticIp = 0x0B,
            GprsMiss = 0x0F,
        }

        #endregion GPRS Register Status Options

        #region MeterStatus

        /// <summary>
        /// Digits 1 to 9, E and F have no member; MeterStateCheck leaves MeterState unchanged for
        /// them.
        /// </summary>
        public enum MeterStatus
        {
            Ok = 0x00,
            UnknownMeterOrFail = 0x0A,
            ReadDateTime1 = 0x0B,
            ReadDateTime2 = 0x0C,
            ReadDateTime3 = 0x0D,
        }

        #endregion MeterStatus

        #region Net Register Status Options

        /// <summary>
        /// Digits 6 to E have no member and leave RegistrationState unchanged.
        /// </summary>
        public enum NetRegistrationStatus
        {
            NotRegistered = 0x00,
            Registered = 0x01,
            NetSearch = 0x02,
            RegistrationRefused = 0x03,
            UnknownErr = 0x04,
            ReistrationRouming = 0x05,
            SimNotFoundOrPin = 0x0F,
        }

        #endregion Net Register Status Options

        #region CurrentFrequerency

        /// <summary>
        /// Members after B20 take the next implicit values: B31 is 9, B38 is 10 (hex digit A),
        /// WCDMA900 is 11 and WCDMA2100 is 12. Digits D to F have no member.
        /// </summary>
        public enum CurrentFrequerency
        {
            NotDetermine = 0,
            MHz900 = 0x01,
            MHz1800 = 0x02,
            B1 = 0x03,
            B3 = 0x04,
            B5 = 0x05,
            B7 = 0x06,
            B8 = 0x07,
            B20 = 0x08,
            B31,
            B38,
            WCDMA900,
            WCDMA2100,
        }

        #endregion CurrentFrequerency

        #region NetSignalLevel

        /// <summary>
        /// Members cover digits 0 to 9 of the signal position; digits A to F leave NetSignal
        /// unchanged.
        /// </summary>
        public enum NetSignalLevel
        {
            dBm113 = 0,
            dBm109 = 0x01,
            dBm103 = 0x02,
            dBm97 = 0x03,
            dBm91 = 0x04,
            dBm85 = 0x05,
            dBm79 = 0x06,
            dBm73 = 0x07,
            dBm67 = 0x08,
            dBm61 = 0x09,
        }

        #endregion NetSignalLevel

        #region SimBalance

        /// <summary>
        /// Fail and Empty come from hex digits F and E. Digits 2 to D have no member.
        /// </summary>
        public enum SimBalance
        {
            Disable = 0,
            EnableOrOk = 0x01,
            Fail = 0xF,
            Empty = 0xE,
        }

        #endregion SimBalance
        #region ModulResponseError

        /// <summary>
        /// ParseError reads these codes as two decimal digits, for example "05". Code 0 and any
        /// unlisted code map to Lang_ERRXX.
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

        #endregion ModulResponseError

        #region DalnovoState

        /// <summary>
        /// Encoded in bits 5 to 7 of the STAT byte and decoded in ParseStat.
        /// </summary>
        public enum DalnovoState
        {
            NoConnect = 0x0,
            SendRequest = 0x1,
            GainAns = 0x2,
            NoReg = 0x3,
            Err = 0x4,
        }

        #endregion

        #endregion Constants
        #region Parse
        /// <summary>
        /// A bare token of 15 or 16 characters, which CheckImei accepted only if it is all digits,
        /// is stored whole. Any other token is cut after its separator.
        /// </summary>
        private void ParseImei(ref Gx04ParserModel conteiner, string text)
        {
            if (text.Length == 15 || text.Length == 16)
            {
                conteiner.Imei = text;
                return;
            }

            var index = text.LastIndexOf('_');

            if (index == -1)
            {
                index = text.IndexOf(':');
            }

            // With neither '_' nor ':', index is -1 and the whole token is kept.
            conteiner.Imei = text[(index + 1)..];
        }

        /// <summary>
        /// Keeps the text after the last underscore, or after the first colon if there is no
        /// underscore, or the whole token if neither occurs. ParseStat, ParseExtendedState,
        /// ParseIccid and ParseIpv6 cut their tokens the same way.
        /// </summary>
        private void ParseIp(ref Gx04ParserModel conteiner, string text)
        {
            var index = text.LastIndexOf('_');
            if (index == -1)
            {
                index = text.IndexOf(':');
            }

            conteiner.Ip = text[(index + 1)..];
        }

        /// <summary>
        /// Each pair of hex characters becomes one decimal octet, so "C0A80001" gives 192.168.0.1.
        /// This relies on CheckIpDalnovo having required exactly eight uppercase hex characters; a
        /// shorter string would make Substring throw.
        /// </summary>
        private void ParseIpDalnovo(ref Gx04ParserModel conteiner, string text)
        {
            StringBuilder bd = new();
            bd.Append(Convert.ToByte(text.Substring(0, 2), 16).ToString());
            bd.Append('.');
            bd.Append(Convert.ToByte(text.Substring(2, 2), 16).ToString());
            bd.Append('.');
            bd.Append(Convert.ToByte(text.Substring(4, 2), 16).ToString());
            bd.Append('.');
            bd.Append(Convert.ToByte(text.Substring(6, 2), 16).ToString());
            conteiner.IpDalnovo = bd.ToString();
        }

        private void ParseStat(ref Gx04ParserModel conteiner, string text)
        {
            var index = text.LastIndexOf('_');
            if (index == -1)
            {
                index = text.IndexOf(':');
            }

            // Convert.ToByte with base 16 throws on non-hex text or on a value above FF. Example:
            // "STAT_48" gives 0x48 = 0100 1000, so bit 1 is clear (Ethernet No), bit 3 is set (TCP
            // Yes) and bits 5 to 7 hold 2, GainAns. Bits 0, 2 and 4 are not read.
            Byte header = Convert.ToByte(text[(index + 1)..], 16);
            if (IsBitSet(header, 1))
            {
                conteiner.EthernetMode = Main.GetString("Lang_Yes", ResourceSource.UsbGsmTools);
            }
            else
            {
                conteiner.EthernetMode = Main.GetString("Lang_No", ResourceSource.UsbGsmTools);
            }

            if (IsBitSet(header, 3))
            {
                conteiner.TcpConnect = Main.GetString("Lang_Yes", ResourceSource.UsbGsmTools);
            }
            else
            {
                conteiner.TcpConnect = Main.GetString("Lang_No", ResourceSource.UsbGsmTools);
            }

            // Three bits give values 0 to 7. Values 5 to 7 match no case and leave DalnovoState as it
            // was.
            switch (GetBitFrame(header, 5, 3))
            {
                case (UInt32)Gx04Parser.DalnovoState.NoConnect:
                    {
                        conteiner.DalnovoState = Main.GetString("Lang_DalnovoStateNoConnect", ResourceSource.UsbGsmTools);
                        break;
                    }
                case (UInt32)Gx04Parser.DalnovoState.SendRequest:
                    {
                        conteiner.DalnovoState = Main.GetString("Lang_DalnovoStateWait", ResourceSource.UsbGsmTools);
                        break;
                    }
                case (UInt32)Gx04Parser.DalnovoState.GainAns:
                    {
                        conteiner.DalnovoState = Main.GetString("Lang_DalnovoStateGainAns", ResourceSource.UsbGsmTools);
                        break;
                    }
                case (UInt32)Gx04Parser.DalnovoState.NoReg:
                    {
                        conteiner.DalnovoState = Main.GetString("Lang_DalnovoStateNoReg", ResourceSource.UsbGsmTools);
                        break;
                    }
                case (UInt32)Gx04Parser.DalnovoState.Err:
                    {
                        conteiner.DalnovoState = Main.GetString("Lang_DalnovoStateErr", ResourceSource.UsbGsmTools);
                        break;
                    }
            }
        }

        private void ParseExtendedState(ref Gx04ParserModel conteiner, string text)
        {
            var index = text.LastIndexOf('_');
            if (index == -1)
            {
                index = text.IndexOf(':');
            }

            // Each position is one hex digit: 0 SIM, 1 GPRS, 2 meter, 4 registration, 5 frequency,
            // 6 signal, 7 balance; position 3 is not read. At least eight characters are needed,
            // or the indexing throws. Example: "11001210" gives SIM Discover, GPRS DynamicIp,
            // meter Ok, Registered, MHz1800, dBm109 and balance Disable.
            var header = text[(index + 1)..];

            // Convert.ToInt16 with base 16 on one character yields 0 to 15, and a non-hex
            // character throws FormatException. Each decoded value goes to its own model field, so
            // the call order does not matter.
            SimCheck((SimDisc)Convert.ToInt16(header[0].ToString(), 16), ref conteiner);
            CurrentFreqCheck((CurrentFrequerency)Convert.ToInt16(header[5].ToString(), 16), ref conteiner);
            GprsCheck((GprsDisc)Convert.ToInt16(header[1].ToString(), 16), ref conteiner);
            MeterStateCheck((MeterStatus)Convert.ToInt16(header[2].ToString(), 16), ref conteiner);
            RegistrerionStateCheck((NetRegistrationStatus)Convert.ToInt16(header[4].ToString(), 16), ref conteiner);
            NetSignalCheck((NetSignalLevel)Convert.ToInt16(header[6].ToString(), 16), ref conteiner);
            SimBalanceCheck((SimBalance)Convert.ToInt16(header[7].ToString(), 16), ref conteiner);
        }

        private void ParseIccid(ref Gx04ParserModel conteiner, string text)
        {
            bool useIccid = true;

            // A bare token of 18 to 20 characters is stored whole, without looking for a
            // separator.
            if (text.Length == 18 || text.Length == 19 || text.Length == 20)
            {
                if (useIccid)
                {
                    conteiner.CCID = text;
                }
            }
            else if (text == "ERR_CCID")
            {
                // "ERR_CCID" is 8 characters long, so it reaches this branch. It is shown as a
                // read-error resource string instead of being split at its underscore.
                conteiner.CCID = Main.GetString("Lang_IccidErr", ResourceSource.UsbGsmTools);
            }
            else
            {
                // Prefixed forms such as a token containing "CCID" followed by ':' or '_' keep
                // only the part after the separator.
                var index = text.LastIndexOf('_');
                if (index == -1)
                {
                    index = text.IndexOf(':');
                }

                conteiner.CCID = text[(index + 1)..];
            }
        }

        /// <summary>
        /// CheckIp rejects tokens containing "v6", so an IPv6 token is handled only here, with the
        /// same separator rule as ParseIp.
        /// </summary>
        private void ParseIpv6(ref Gx04ParserModel conteiner, string text)
        {
            var index = text.LastIndexOf('_');
            if (index == -1)
            {
                index = text.IndexOf(':');
            }
            conteiner.Ipv6 = text[(index + 1)..];
        }


        private MessagingResult ParseScsd(ref Gx04ParserModel conteiner, string text)
        {
            // Passes the text after the last 'v' to Scsd.CreateScsd, the same suffix CheckScsd
            // tested when selecting this token; the whole token is kept in ModulVers.
            Scsd scsd = Scsd.CreateScsd(text[(text.LastIndexOf('v') + 1)..]);
            conteiner.ModulVers = text;
            conteiner.Scope = scsd;
            return GainModuleType(scsd.V2.ToString(), scsd.V3.ToString(), ref conteiner);
        }

        private void ParseError(ref Gx04ParserModel conteiner, string text)
        {
            // Reads the two characters after the first underscore as a decimal number; if parsing
            // fails, header stays 0 and falls to Lang_ERRXX. A token without an underscore starts
            // at index 0, so "ERROR" reads "ER" and gives Lang_ERRXX. Fewer than two characters
            // after the underscore make Substring throw.
            int.TryParse(text.Substring(text.IndexOf('_') + 1, 2), out var header);
            // Code 05 is handled before the switch because it may carry a parameter code. Example:
            // "ERR_05_1A" is longer than 6; the two hex characters after the last underscore give
            // 0x1A = 26, and the error becomes the ERR05 text followed by ": 26".
            if (header == (int)ModulResponseErr.WrongParamValue)
            {
                if (text.Length > 6)
                {
                    var paramIndex = text.LastIndexOf('_');
                    Byte codeParam = Convert.ToByte(text.Substring(paramIndex + 1, 2), 16);
                    conteiner.Error = $"{Main.GetString("Lang_ERR05", ResourceSource.UsbGsmTools)[..Main.GetString("Lang_ERR05", ResourceSource.UsbGsmTools).Length]}: {GetParamName(codeParam)}";
                }
                else
                {
                    // Exactly "ERR_05" is 6 characters long, so it gets the text without a
                    // parameter.
                    conteiner.Error = Main.GetString("Lang_ERR05", ResourceSource.UsbGsmTools);
                }

                return;
            }

            switch ((ModulResponseErr)header)
            {
                case ModulResponseErr.SmsFormatFail:
                    {
                        conteiner.Error = Main.GetString("Lang_ERR01", ResourceSource.UsbGsmTools);
                        break;
                    }
                case ModulResponseErr.WrongPassword:
                    {
                        conteiner.Error = Main.GetString("Lang_ERR02", ResourceSource.UsbGsmTools);
                        break;
                    }
                case ModulResponseErr.UnknownCommandHeader:
                    {
                        conteiner.Error = Main.GetString("Lang_ERR03", ResourceSource.UsbGsmTools);
                        break;
                    }
                case ModulResponseErr.WrongByteCount:
                    {
                        conteiner.Error = Main.GetString("Lang_ERR04", ResourceSource.UsbGsmTools);
                        break;
                    }
                case ModulResponseErr.WrongCommand:
                    {
                        conteiner.Error = Main.GetString("Lang_ERR06", ResourceSource.UsbGsmTools);
                        break;
                    }
                case ModulResponseErr.CheckSumErr:
                    {
                        conteiner.Error = Main.GetString("Lang_ERR07", ResourceSource.UsbGsmTools);
                        break;
                    }
                default:
                    {
                        conteiner.Error = Main.GetString("Lang_ERRXX", ResourceSource.UsbGsmTools);
                        break;
                    }
            }
        }

        /// <summary>
        /// Parses both version strings as integers, giving 0 when parsing fails, and returns
        /// Success in every case, so ParseScsd never stops ParseResponce.
        /// </summary>
        private MessagingResult GainModuleType(string v2, string v3, ref Gx04ParserModel StatusDisc)
        {
            int.TryParse(v2, out int gsmVer);
            int.TryParse(v3, out int gprsVer);

            return MessagingResult.Success(null);
        }

        /// <summary>
        /// Zero maps to undiscovered; every other value, including digits above 1, maps to
        /// discovered.
        /// </summary>
        private void SimCheck(SimDisc numb, ref Gx04ParserModel StatusDisc)
        {
            if (numb == SimDisc.Undiscover)
            {
                StatusDisc.CsdState = Main.GetString("Lang_SimUndiscover", ResourceSource.UsbGsmTools);
            }
            else
            {
                StatusDisc.CsdState = Main.GetString("Lang_SimDiscover", ResourceSource.UsbGsmTools);
            }
        }

        /// <summary>
        /// Unlike the other checks, unlisted digits are not ignored here: GprsState becomes the
        /// literal "ERR".
        /// </summary>
        private void GprsCheck(GprsDisc numb, ref Gx04ParserModel StatusDisc)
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

        /// <summary>
        /// There is no default branch, so an unlisted digit leaves MeterState as an earlier message
        /// set it.
        /// </summary>
        private void MeterStateCheck(MeterStatus numb, ref Gx04ParserModel StatusDisc)
        {
            switch (numb)
            {
                case MeterStatus.Ok:
                    StatusDisc.MeterState = Main.GetString("Lang_MeterStateOk", ResourceSource.UsbGsmTools);
                    break;
                case MeterStatus.UnknownMeterOrFail:
                    StatusDisc.MeterState = Main.GetString("Lang_MeterStateUnknownOrFail", ResourceSource.UsbGsmTools);
                    break;
                case MeterStatus.ReadDateTime1:
                    StatusDisc.MeterState = Main.GetString("Lang_MeterStateReadDateTime1", ResourceSource.UsbGsmTools);
                    break;
                case MeterStatus.ReadDateTime2:
                    StatusDisc.MeterState = Main.GetString("Lang_MeterStateReadDateTime2", ResourceSource.UsbGsmTools);
                    break;
                case MeterStatus.ReadDateTime3:
                    StatusDisc.MeterState = Main.GetString("Lang_MeterStateReadDateTime3", ResourceSource.UsbGsmTools);
                    break;
            }
        }

        /// <summary>
        /// There is no default branch, so digits 6 to E keep the previous RegistrationState.
        /// </summary>
        private void RegistrerionStateCheck(NetRegistrationStatus numb, ref Gx04ParserModel StatusDisc)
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
            }
        }

        /// <summary>
        /// There is no default branch, so digits D to F keep the previous CurrentFreq.
        /// </summary>
        private void CurrentFreqCheck(CurrentFrequerency numb, ref Gx04ParserModel StatusDisc)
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
            }
        }

        /// <summary>
        /// There is no default branch, so digits A to F keep the previous NetSignal.
        /// </summary>
        private void NetSignalCheck(NetSignalLevel numb, ref Gx04ParserModel StatusDisc)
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
        /// There is no default branch, so digits 2 to D keep the previous SimBalance.
        /// </summary>
        private void SimBalanceCheck(SimBalance numb, ref Gx04ParserModel StatusDisc)
        {
            switch (numb)
            {
                case SimBalance.Disable:
                    StatusDisc.SimBalance = Main.GetString("Lang_SimBalanceOff", ResourceSource.UsbGsmTools);
                    break;
                case SimBalance.EnableOrOk:
                    StatusDisc.SimBalance = Main.GetString("Lang_SimBalanceOnAndOk", ResourceSource.UsbGsmTools);
                    break;
                case SimBalance.Fail:
                    StatusDisc.SimBalance = Main.GetString("Lang_SimBalanceFail", ResourceSource.UsbGsmTools);
                    break;
                case SimBalance.Empty:
                    StatusDisc.SimBalance = Main.GetString("Lang_SimBalanceEmpty", ResourceSource.UsbGsmTools);
                    break;
            }
        }
        #endregion
        #region AnswerCheck

        /// <summary>
        /// Collapses each whitespace run, including CR and LF, into one space and trims both ends,
        /// so "OK\r\n  IMEI:1 " becomes "OK IMEI:1". Text already normalized passes through
        /// unchanged.
        /// </summary>
        private string RemoveSpace(string resp)
        {
            return Regex.Replace(resp, @"\s+", " ").Trim();
        }

        private bool CheckIpDalnovo(string message)
        {
            // Only uppercase hex of exactly eight characters is taken as the DALNOVO address.
            // Lowercase hex or any other length is rejected.
            bool check = true;
            if (message.Length == 8)
            {
                // Any character outside 0-9 and A-F rejects the token. An eight-digit decimal
                // token such as "12345678" is therefore also accepted.
                Regex reg = new("[^0-9A-F]");
                check = !reg.IsMatch(message);
            }
            else
            {
                check = false;
            }

            return check;
        }

        /// <summary>
        /// Accepts any token containing "ERR", including "ERROR", except the exact CCID read-error
        /// token, which CheckIccid selects instead.
        /// </summary>
        private bool ErrorCheck(string message)
        {
            bool check = true;
            if (!message.Contains("ERR") || message == "ERR_CCID")
            {
                check = false;
            }
            return check;
        }

        /// <summary>
        /// The underscore keeps "MODULE_STATUS" from matching, because there STAT is followed by U.
        /// </summary>
        private bool CheckStat(string message)
        {
            bool check = true;
            if (!message.Contains("STAT_"))
            {
                check = false;
            }
            return check;
        }

        /// <summary>
        /// Any token containing "IP" is accepted unless it also contains "v6"; those tokens go to
        /// CheckIpv6 instead.
        /// </summary>
        private bool CheckIp(string message)
        {
            bool check = true;
            if (!message.Contains("IP") || message.Contains("v6"))
            {
                check = false;
            }
            return check;
        }

        /// <summary>
        /// String.Contains is case-sensitive here, so only the exact spelling "IPv6" matches.
        /// </summary>
        private bool CheckIpv6(string message)
        {
            bool check = true;
            if (!message.Contains("IPv6"))
            {
                check = false;
            }
            return check;
        }

        /// <summary>
        /// Accepts a token containing "IMEI", or a bare token of 15 or 16 characters made only of
        /// digits. char.IsDigit also accepts non-ASCII decimal digits.
        /// </summary>
        private bool CheckImei(string message)
        {
            bool check = true;
            if (!message.Contains("IMEI"))
            {
                if (message.Length == 15 || message.Length == 16)
                {
                    if (message.ToCharArray().All(x => char.IsDigit(x)))
                    {
                        check = true;
                    }
                    else
                    {
                        check = false;
                    }
                }
                else
                {
                    check = false;
                }
            }
            return check;
        }

        /// <summary>
        /// Accepts any token containing "CCID", including "ERR_CCID", or a bare token of 18 to 20
        /// ASCII letters and digits. The bare lengths for IMEI and ICCID do not overlap, so an
        /// unlabeled number can match at most one of them.
        /// </summary>
        private bool CheckIccid(string message)
        {
            bool check = true;
            if (!message.Contains("CCID"))
            {
                if (!message.Contains("CCID"))
                {
                    if (message.Length >= 18 && message.Length <= 20)
                    {
                        Regex reg = new("[^0-9A-Za-z]");
                        if (reg.IsMatch(message))
                        {
                            check = false;
                        }
                    }
                    else
                    {
                        check = false;
                    }

                }
                else
                {
                    check = false;
                }

            }

            if (message.Contains("CCID"))
            {
                check = true;
            }
            //Ошибка считывания CCID
            if (message == "ERR_CCID")
            {
                check = true;
            }
            return check;
        }

        private bool CheckPass(string message)
        {
            bool check = true;
            if (!message.Contains("PASS"))
            {
                check = false;
            }
            return check;
        }

        /// <summary>
        /// Selects the token that ParseExtendedState decodes digit by digit.
        /// </summary>
        private bool CheckExtendedModuleState(string message)
        {
            bool check = true;
            if (!message.Contains("MODULE_STATUS"))
            {
                check = false;
            }
            return check;
        }

        /// <summary>
        /// Rejects a token with no 'v' before calling Scsd.CreateScsd; otherwise a non-null result
        /// from CreateScsd for the suffix after the last 'v' selects the token.
        /// </summary>
        private bool CheckScsd(string message)
        {
            bool check = true;
            var index = message.LastIndexOf('v');
            if (index == -1)
            {
                check = false;
            }
            else if (Scsd.CreateScsd(message[(index + 1)..]) == null)
            {
                check = false;
            }
            return check;
        }
        #endregion
        /// <summary>
        /// Position 0 is the least significant bit, so IsBitSet(0x08, 3) is true.
        /// </summary>
        private bool IsBitSet(int b, int pos)
        {
            return (b & (1 << pos)) != 0;
        }

        /// <summary>
        /// Subtraction binds tighter than the shift, so the mask is MaxValue &gt;&gt; (32 -
        /// length), which has the low length bits set. Length 3 gives 0x7, and (0x48 &gt;&gt; 5)
        /// &amp; 0x7 = 2. A length of 0 makes the shift count 32, which C# masks to 0, so the whole
        /// shifted value is returned.
        /// </summary>
        private uint GetBitFrame(uint source, int position, int length)
        {
            return ((source >> position) & (UInt32.MaxValue >> 32 - length));
        }

        /// <summary>
        /// Returns the code as decimal text, so 0x1A becomes "26".
        /// </summary>
        private string GetParamName(Byte header)
        {
            return header.ToString();
        }
    }
}
