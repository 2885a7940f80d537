/*
 * Turns device replies into display state and parameter values. ParseResponce reduces a status
 * reply to space-separated tokens. It then takes the first token of each recognized kind and fills
 * one StatusDiscConteiner per phone number. Each message is logged so Refresh can reset the
 * containers and replay the log, and Clear drops both. ParseResponceCtrl and ParseResponceReadCtrl
 * pair each reply line, by position, with a command name taken from the sent command texts, and
 * turn CtrlErrors codes into localized messages. The read variant also writes each value into the
 * model parameter whose CtrlHeader matches, using SetValueToParam and its per-command converters.
 */
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.ExchangeUtil;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.TextCreate;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Nb02Lib.ParserReference
{
    /// <summary>
    /// Instance state, meaning the containers and the message log, carries across ParseResponce
    /// calls. ParseResponceCtrl and ParseResponceReadCtrl use none of it and only turn their
    /// arguments into a result or into parameter values.
    /// </summary>
    public class ParseStatusResponse
    {
        /// <summary>
        /// Key in _NumbAndMessages for messages parsed without a phone number. Refresh maps this
        /// key back to a null number, so a replay reaches the same first container the message
        /// first went to.
        /// </summary>
        private const string _DirectKey = "Direct";
        private int count;

        /// <summary>
        /// Holds one container per phone number seen by ParseResponce, or a single container with
        /// no number for replies parsed without one.
        /// </summary>
        public ObservableCollection<StatusDiscConteiner> StatusDiscCollection { get; set; } = new ObservableCollection<StatusDiscConteiner>();

        /// <summary>
        /// Log of every normalized message ParseResponce handled outside a refresh. It is grouped
        /// by phone number or _DirectKey, with arrival order kept inside each list, and Refresh
        /// replays it.
        /// </summary>
        private Dictionary<string, List<string>> _NumbAndMessages = new Dictionary<string, List<string>>();

        /// <summary>
        /// ParseResponce runs RemoveSpace before splitting, which leaves no line breaks or double
        /// spaces. So only the single-space entry ever splits anything: "A\r\nB" becomes "A B" and
        /// then the tokens "A" and "B".
        /// </summary>
        private string[] StateSplitSeparator = new string[] { "\r\n", " ", "  ", "\n\n", "\n\r", "\r\r" };





        /// <summary>
        /// Empties both the containers and the message log, so a later Refresh has nothing to
        /// replay.
        /// </summary>
        public void Clear()
        {
            StatusDiscCollection.Clear();
            _NumbAndMessages.Clear();
        }

        /// <summary>
        /// Rebuilds container state from the log: every container's fields go back to their
        /// defaults, then each stored message is parsed again, in the order stored under its key,
        /// with refresh set.
        /// </summary>
        public void Refresh()
        {
            foreach (var item in StatusDiscCollection)
            {
                item.ReturnToDefaultAllField();
            }

            foreach (KeyValuePair<string, List<string>> item in _NumbAndMessages)
            {
                foreach (string depItem in item.Value)
                {
                    if (item.Key == _DirectKey)
                    {
                        // Passing refresh as true stops ParseResponce from appending to
                        // _NumbAndMessages while this loop enumerates it. Appending would change
                        // the dictionary under a live enumerator, which throws
                        // InvalidOperationException, and would also grow the log on every refresh.
                        ParseResponce(depItem, null, true);
                    }
                    else
                    {
                        ParseResponce(depItem, item.Key, true);
                    }
                }
            }
        }

        /// <summary>
        /// Checks the reply to a batch of write commands. Each non-empty reply line answers one
        /// command, paired by position with the names taken from smsList, so the counts must agree.
        /// For smsList ["MODE=1\nAPN=x\nCRC=5"] the names are MODE and APN, and a two-line reply
        /// pairs its first line with MODE and its second with APN.
        /// </summary>
        public MessagingResult ParseResponceCtrl(string message, List<string> smsList)
        {

            // An empty or whitespace-only reply fails before any parsing.
            if (string.IsNullOrWhiteSpace(message))
            {
                return MessagingResult.Error(Resources.LangEmptySms);
            }

            // Splitting on both '\n' and '\r' with empty entries removed makes \r\n, \n and \r
            // endings give the same lines.
            string[] error = message.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);

            // A lone line containing an uppercase E counts as a whole-batch error, checked before
            // command names are counted. So a one-command batch whose reply contains E ends here
            // with the general error text rather than the per-command one.
            if (error.Length == 1 && error[0].Contains("E"))
            {
                return MessagingResult.Error($"{Resources.Error}: {GetLocalizedErrors(error[0])}");
            }

            // Collect command names
            var commandsName = new List<string>();

            foreach (var item in smsList)
            {
                // Multiline makes ^ match at each line start, so each name=value line in a command
                // text gives one match. The name is the text before its first '=', and the value
                // ends at a line break or ';'.
                foreach (Match match in Regex.Matches(item, @"^([^=\n]+)=[^\n;]+", RegexOptions.Multiline))
                {
                    string result = match.ToString().Split('=')[0];
                    if(result == "CRC")
                    {
                        continue;
                    }
                    commandsName.Add(result);
                }
            }

            // On a count mismatch the lines can't be paired with commands, so the whole reply is
            // rejected.
            if (commandsName.Count != error.Length)
            {
                return MessagingResult.Error(Resources.ERR_CTRL_NUMBERS);
            }

            // Track errors
            StringBuilder sbError = new StringBuilder();

            // Every line containing E adds one entry naming its command, joined by line breaks.
            // Lines without E add nothing, and a reply with no such line is a success.
            for (int i = 0; i < error.Length; i++)
            {
                if (error[i].Contains("E"))
                {
                    if (sbError.Length > 0) sbError.Append("\n");
                    // GetLocalizedErrors parses the whole line. A line that is exactly an error
                    // name gets that error's text; any other line gets the unknown-error text with
                    // the line appended.
                    sbError.Append($"{Resources.ERR_CTRL_Error_executing} {commandsName[i]}: {GetLocalizedErrors(error[i])}");
                }
            }

            if (sbError.Length > 0)
            {
                return MessagingResult.Error(sbError.ToString());
            }

            return MessagingResult.Success();
        }

        /// <summary>
        /// Reads values back for a batch of read commands and writes them into gsmModel's
        /// parameters. Command names are taken from text that follows a line break and ends at '#',
        /// so a name on the first line of a command text, with no line break before it, is not
        /// counted. For "X\nDCell#\nAPN#" the names are DCell and APN, and reply line i is handled
        /// under command name i.
        /// </summary>
        public MessagingResult ParseResponceReadCtrl(string receivedMessage, List<string> smsList, GsmModel gsmModel)
        {

            if (string.IsNullOrWhiteSpace(receivedMessage))
            {
                return MessagingResult.Error(Resources.LangEmptySms);
            }

            string trimmedMessage = receivedMessage;
            string[] comandValues = trimmedMessage.Split(['\n', '\r'], StringSplitOptions.RemoveEmptyEntries);

            // Only a lone line holding the E02 name fails the whole batch here. Other single-line
            // error codes go on to the per-line loop and are reported together with their command
            // name.
            if (comandValues.Length == 1)
            {
                if (comandValues[0].Contains(CtrlErrors.E02.ToString()))
                {
                    return MessagingResult.Error($"{Resources.Error}: {GetLocalizedErrors(comandValues[0])}");
                }
            }

            var commandsName = new List<string>();
            foreach (var item in smsList)
            {
                foreach (Match match in Regex.Matches(item, @"(?<=\n)([^#\n]+)(?=#)", RegexOptions.Multiline))
                {
                    // Split('=') keeps only the part before any '='. CRC is skipped so it does not
                    // take a reply line.
                    var result = match.ToString().Split('=')[0];
                    if (result == "CRC")
                    {
                        continue;
                    }
                    commandsName.Add(result);
                }
            }

            // Same positional pairing rule as ParseResponceCtrl: on a count mismatch the reply is
            // rejected and no parameter is written.
            if (commandsName.Count != comandValues.Length)
            {
                return MessagingResult.Error(Resources.ERR_CTRL_NUMBERS);
            }

            StringBuilder sbError = new StringBuilder();
            var parameters = gsmModel.GetParametrs();

            for (int i = 0; i < comandValues.Length; i++)
            {
                // A line containing any CtrlErrors name anywhere in its text counts as an error
                // for its command, and its value is not written. The other lines of the same reply
                // are still written, so a reply can fill some parameters and still return an
                // error.
                if (Enum.GetNames(typeof(CtrlErrors)).Any(code => comandValues[i].Contains(code)))
                {
                    if (sbError.Length > 0) sbError.Append("\n");
                    sbError.Append($"{Resources.ERR_CTRL_Error_executing} {commandsName[i]}: {GetLocalizedErrors(comandValues[i])}");
                    continue;
                }

                // FirstOrDefault returns null when no parameter has this header. SetValueToParam
                // then sets nothing.
                var param = parameters.FirstOrDefault(p => p.CtrlHeader == commandsName[i]);

                // MStatCheck replies carry labelled fields. ExtractValues turns them into the four
                // comma-separated values that SetValueToParam expects for that command.
                if (param?.CtrlHeader == "MStatCheck")
                {
                    string values = ExtractValues(comandValues[i]);
                   
                    SetValueToParam(commandsName[i], param, values);
                    continue;
                }

                // All other lines go through raw. SetValueToParam picks the conversion by the
                // command name, not by the parameter that was found.
                SetValueToParam(commandsName[i], param, comandValues[i]);
            }

            // Once any line failed, sbError holds the collected error text, and the method
            // returns it as an error.
            if (sbError.Length > 0)
            {
                if (sbError.ToString().Contains(Resources.ERR_CTRL_Error_executing ?? ""))
                {
                    return MessagingResult.Error(sbError.ToString());
                }
                return MessagingResult.Error(sbError.ToString());
            }

            return MessagingResult.Success();
        }

        /// <summary>
        /// Pulls FW (two parts), HW, Test and Date out of a labelled line and returns them as
        /// "fw1;fw2,hw,test,date". For "FW:a,b HW:c Test:d Date:e" it returns "a;b,c,d,e"; the ';'
        /// keeps both FW parts in one slot, so the later split on ',' gives exactly four values. If
        /// any label is missing it returns an empty string, which splits into one value, fails the
        /// count of four and leaves the parameter unset.
        /// </summary>
        private static string ExtractValues(string item)
        {
            Match fwMatch = Regex.Match(item, @"FW:([^,\s]+),([^,\s]+)");
            Match hwMatch = Regex.Match(item, @"HW:([^,\s]+)");
            Match testMatch = Regex.Match(item, @"Test:([^,\s]+)");
            Match dateMatch = Regex.Match(item, @"Date:(\S+)");

            if (fwMatch.Success && hwMatch.Success && testMatch.Success && dateMatch.Success)
            {
                string fwValue1 = fwMatch.Groups[1].Value;
                string fwValue2 = fwMatch.Groups[2].Value;
                string hwValue = hwMatch.Groups[1].Value;
                string testValue = testMatch.Groups[1].Value;
                string dateValue = dateMatch.Groups[1].Value;

                return $"{fwValue1}{";"}{fwValue2},{hwValue},{testValue},{dateValue}";
            }
            return string.Empty;
        }

        /// <summary>
        /// Converts one reply value by command name and stores it in gsmParameter. A branch sets
        /// Send to false only after it stores a value; a branch that rejects the value leaves both
        /// the value and Send as they were. With a null gsmParameter nothing is stored. Multi-value
        /// commands are split on ',' and must have the field count their branch expects.
        /// </summary>
        private void SetValueToParam(string commandName, GsmParameter gsmParameter, string ParValue)
        {
            int value;
            string[] valueSplit = ParValue.Split(',');
            switch (commandName)
            {
                case "StNet":
                    // StNet stores the text returned by TextCreator, not the raw code.
                    string description = TextCreator.GetStatusRegistrationNetwork(ParValue.ToString());
                    gsmParameter?.SetValue(description);
                    if (gsmParameter != null) gsmParameter.Send = false;
                    return;
                case "MStatCheck":
                    // The four values come from ExtractValues, whose ';' joins the two FW parts so
                    // they fill one slot.
                    ValidateAndSetValue(gsmParameter, valueSplit, 4);
                    return;
               
                case "DCell":
                    ValidateAndSetValue(gsmParameter, valueSplit, 7);
                    return;
                case "D47":
                    ValidateAndSetValueD47(gsmParameter, valueSplit);
                    return;
            
                case "MODE":
                    ValidateAndSetValue<TextCreator.WorkingModeCtrl>(gsmParameter, ParValue);
                    return;
                case "AUTHTYPE":
                    ValidateAndSetValue<TextCreator.AuthTypeCeGsmCtrl>(gsmParameter, ParValue);
                    return;
                case "IPTRANSPORT":
                    ValidateAndSetValue<TextCreator.IpTransport>(gsmParameter, ParValue);
                    return;
                case "SmsCRC":
                    ValidateAndSetValue<TextCreator.SmsCrcValues>(gsmParameter, ParValue);
                    return;
                case "NetMode":
                    // NetMode stores the position of the reply text in TextCreator.NetMode.
                    // Array.IndexOf gives -1 when the text is absent, and that -1 is what gets
                    // stored.
                    value = Array.IndexOf(TextCreator.NetMode, ParValue);
                    gsmParameter?.SetValue(value);
                    if (gsmParameter != null) gsmParameter.Send = false;
                    return;
                case "APN":
                    // APN takes three fields in reply order, while APN2 to APN6 take eight fields
                    // and reorder them.
                    ValidateAndSetValue(gsmParameter, valueSplit, 3);
                    return;
                case "ResClient":
                    ValidateAndSetValue(gsmParameter, valueSplit, 3);
                    return;
                case "FotaHttp":
                    ValidateAndSetValue(gsmParameter, valueSplit, 2);
                    return;
                case "SIMSWITCH":
                    ValidateAndSetValueSimSwitch(ParValue, gsmParameter);
                    return;
                case "Rem4":
                case "Rem6":
                    ValidateAndSetValue(gsmParameter, valueSplit, 4);
                    return;
                case "APN2":
                case "APN3":
                case "APN4":
                case "APN5":
                case "APN6":
                    ValidateAndSetValueAPN(gsmParameter, valueSplit);
                    return;
                // reboot has no value to store, so the parameter and its Send flag are left alone.
                case "reboot":
                    return;
            }

            // Headers not listed above store the raw reply text unchanged.
            if (gsmParameter != null) gsmParameter.SetValue(ParValue);
            if (gsmParameter != null) gsmParameter.Send = false;

        }

        /// <summary>
        /// Enum.TryParse accepts a member name, case-sensitively, or a numeric string, even one
        /// that matches no member. The result is stored as its int value. Text that is neither
        /// leaves the parameter and Send untouched.
        /// </summary>
        private static void ValidateAndSetValue<TEnum>(GsmParameter gsmParameter, string commandValue) where TEnum : struct, Enum
        {
            // Попытка преобразовать строку к соответствующему enum типу
            if (Enum.TryParse(commandValue, out TEnum parsedEnum))
            {
                // Если преобразование успешно, устанавливаем значение
                gsmParameter?.SetValue(Convert.ToInt32(parsedEnum));
                if (gsmParameter != null) gsmParameter.Send = false;
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Stores each split value at its own index, counting up from 0, but only when the count is
        /// exactly validParametersCount. For a count of 3, "a,b,c" fills slots 0 to 2, while "a,b"
        /// or "a,b,c,d" store nothing.
        /// </summary>
        private static void ValidateAndSetValue(GsmParameter gsmParameter, string[] splitValue, int validParametersCount)
        {
            if (splitValue.Length == validParametersCount)
            {

                for (int i = 0; i < splitValue.Length; i++)
                    gsmParameter?.SetValue(splitValue[i], i);
                if (gsmParameter != null) gsmParameter.Send = false;
            }
            else
            {
                return;
            }

        }

        /// <summary>
        /// Needs at least two comma-separated fields, and any extra fields are ignored. The first
        /// field is parsed as a ModeSimSwitch into slot 0 and the second as a
        /// ValueSimSwitchSimNumber into slot 1. Enum.Parse throws ArgumentException for text that
        /// is neither a member name nor a number, and nothing here catches it.
        /// </summary>
        private static void ValidateAndSetValueSimSwitch(string valueCommand, GsmParameter parametr)
        {
            var commandsValues = valueCommand.Split(',');

            if (commandsValues.Length < 2)
            {
                return;
            }

            string modeSimSwitch = commandsValues[0];
            int indexModeSimSwitch = (int)Enum.Parse(typeof(TextCreator.ModeSimSwitch), modeSimSwitch);

            string simSemSwitch = commandsValues[1];
            int indexSimSemSwitch = (int)Enum.Parse(typeof(TextCreator.ValueSimSwitchSimNumber), simSemSwitch);

            parametr?.SetValue(indexModeSimSwitch, 0);
            parametr?.SetValue(indexSimSemSwitch, 1);
            if (parametr != null) parametr.Send = false;
        }

        /// <summary>
        /// Takes exactly eight fields, arriving as user, pass, cid, remote IP, apn, apn type, user
        /// type and pass type, and stores them in the parameter's own slot order with apn first.
        /// Reply field 4 goes to slot 0, 0 to 1, 5 to 2, 6 to 3, 7 to 4, 1 to 5, 2 to 6 and 3 to 7.
        /// Any other count stores nothing.
        /// </summary>
        private static void ValidateAndSetValueAPN(GsmParameter parametr, string[] valueSplit)
        {
            if (valueSplit.Length != 8)
            {
                return;
            }

            string user = valueSplit[0];
            string pass = valueSplit[1];
            string cid = valueSplit[2];
            string remIp = valueSplit[3];
            string apn = valueSplit[4];
            string apnType = valueSplit[5];
            string userType = valueSplit[6];
            string passType = valueSplit[7];

            parametr?.SetValue(apn, 0);
            parametr?.SetValue(user, 1);
            parametr?.SetValue(apnType, 2);
            parametr?.SetValue(userType, 3);
            parametr?.SetValue(passType, 4);
            parametr?.SetValue(pass, 5);
            parametr?.SetValue(cid, 6);
            parametr?.SetValue(remIp, 7);
            if (parametr != null) parametr.Send = false;
        }

        /// <summary>
        /// Reads eleven comma-separated fields by index, so a reply with fewer fields throws
        /// IndexOutOfRangeException. Fields 0, 2 and 3 are codes turned into text by the mappings
        /// below. The trims strip a '&lt;' before field 4 and a '&gt;' after field 10, as when
        /// fields 4 to 10 arrive bracketed. The remaining fields are stored as received, each at
        /// the slot matching its field index.
        /// </summary>
        private static void ValidateAndSetValueD47(GsmParameter gsmParameter, string[] splitValue)
        {
            string registrationStatus = GetStatusRegistrationModem(splitValue[0]);
            string locationAreaCode = splitValue[1];
            string currentCircuitSwitchedStatus = GetCurrentCircuitSwitchedStatus(splitValue[2]);
            string currentPacketSwitchedStatus = GetPacketSwitchedStatus(splitValue[3]);
            string avr5SignalLevel = splitValue[4].TrimStart('<');
            string AT = splitValue[5];
            string localization = splitValue[6];
            string NMR = splitValue[7];
            string MCC = splitValue[8];
            string MNC = splitValue[9];
            string avrSignalLevel = splitValue[10].TrimEnd('>');

            gsmParameter?.SetValue(registrationStatus, 0);
            gsmParameter?.SetValue(locationAreaCode, 1);
            gsmParameter?.SetValue(currentCircuitSwitchedStatus, 2);
            gsmParameter?.SetValue(currentPacketSwitchedStatus, 3);
            gsmParameter?.SetValue(avr5SignalLevel, 4);
            gsmParameter?.SetValue(AT, 5);
            gsmParameter?.SetValue(localization, 6);
            gsmParameter?.SetValue(NMR, 7);
            gsmParameter?.SetValue(MCC, 8);
            gsmParameter?.SetValue(MNC, 9);
            gsmParameter?.SetValue(avrSignalLevel, 10);
            if (gsmParameter != null) gsmParameter.Send = false;
        }

        // Методы для интерпретации значений
        private static string GetStatusRegistrationModem(string value) => value switch
        {
            "0" => Resources.StatusModem_NotRegistered,
            "1" => Resources.StatusModem_RegisteredHomeNetwork,
            "2" => Resources.StatusModem_NotRegisteredYet,
            "3" => Resources.StatusModem_RegistrationDenied,
            "4" => Resources.StatusModem_Unknown,
            "5" => Resources.StatusModem_RegisteredRoaming,
            _ => value
        };

        /// <summary>
        /// Like the registration mapping, a circuit-switched code that isn't listed comes back
        /// unchanged, so the raw code is still shown.
        /// </summary>
        private static string GetCurrentCircuitSwitchedStatus(string value) => value switch
        {
            "0" => Resources.SwitchedStatus_Inactive,
            "1" => Resources.SwitchedStatus_IncomingCall,
            "2" => Resources.SwitchedStatus_Active,
            _ => value
        };

        /// <summary>
        /// Codes 1 to 7 name the packet technology directly. Code 0 uses the same localized
        /// inactive text as the circuit-switched mapping, and unlisted codes come back unchanged.
        /// </summary>
        private static string GetPacketSwitchedStatus(string value) => value switch
        {
            "0" => Resources.SwitchedStatus_Inactive,
            "1" => "GPRS",
            "2" => "EDGE",
            "3" => "UMTS",
            "4" => "HSDPA",
            "5" => "LTE",
            "6" => "CDMA",
            "7" => "LTE Cat NB2",
            _ => value
        };

        /// <summary>
        /// Parses the whole text as a CtrlErrors member, so "E03" gives the E03 text. "xE03", or
        /// any other text that isn't a member, gives the unknown-error text followed by the input.
        /// Enum.TryParse also accepts a numeric string, which then maps through the member with
        /// that value.
        /// </summary>
        public string GetLocalizedErrors(string errorType) => (Enum.TryParse(errorType, out CtrlErrors parsedError) ? parsedError : (CtrlErrors?)null) switch
        {
            CtrlErrors.E00 => Resources.ERR_00_CTRL,
            CtrlErrors.E01 => Resources.ERR_01_CTRL,
            CtrlErrors.E02 => Resources.ERR_02_CTRL,
            CtrlErrors.E03 => Resources.ERR_03_CTRL,
            CtrlErrors.E04 => Resources.ERR_04_CTRL,
            CtrlErrors.E05 => Resources.ERR_05_CTRL,
            CtrlErrors.E06 => Resources.ERR_06_CTRL,
            _ => Resources.ErrorUnknown + " " + errorType,
        };

        /// <summary>
        /// Parses one status reply into the container for phoneNumb, or into the first container
        /// when phoneNumb is null or empty. The reply is normalized and split into tokens, and for
        /// each kind of field the first token that passes its check is parsed; one token may pass
        /// several checks. Outside a refresh the normalized text is logged for Refresh. The result
        /// is an error when ParseScsd reports one or when an error token set the container's Error,
        /// and success otherwise, even if no token was recognized.
        /// </summary>
        public MessagingResult ParseResponce(string message, string phoneNumb, bool refresh = false)
        {
            // A reply containing both OK and ERROR returns success at once, with no container
            // touched and nothing logged.
            if (message.Contains("OK") && message.Contains("ERROR"))
            {
                return MessagingResult.Success();
            }

            // Collapsing every whitespace run into one space makes the tokens exactly the
            // space-separated words.
            message = RemoveSpace(message);
            List<string> depListResponce = message.Split(StateSplitSeparator, StringSplitOptions.RemoveEmptyEntries).ToList();
            StatusDiscConteiner StatusDisc = null;

            if (!string.IsNullOrEmpty(phoneNumb))
            {
                // — if there is a “ghost” container with empty PhoneNumber — we reset the collection
                if (StatusDiscCollection.Count == 1 &&
                    string.IsNullOrEmpty(StatusDiscCollection[0].PhoneNumber))
                {
                    Clear();
                }

                // Replies carrying the same number share one container, so fields from several
                // replies build up in one place.
                StatusDisc = StatusDiscCollection
                    .FirstOrDefault(x => x.PhoneNumber == phoneNumb);

                if (StatusDisc == null)
                {
                    StatusDisc = new StatusDiscConteiner { PhoneNumber = phoneNumb };
                    StatusDiscCollection.Add(StatusDisc);
                }
            }
            else
            {
                // Without a number, a reply goes to the first container, which may be one created
                // for a phone number.
                if (StatusDiscCollection.Count != 0)
                {
                    StatusDisc = StatusDiscCollection[0];
                }
                else
                {
                    StatusDisc = new StatusDiscConteiner();
                    StatusDiscCollection.Add(StatusDisc);
                }
            }

            // The normalized text is added to the container on every call, including Refresh
            // replays.
            StatusDisc.IncomeOriginalString.Add(message);

            string ipDalnovoResponce = depListResponce.FirstOrDefault(x => CheckIpDalnovo(x));
            string errorResponce = depListResponce.FirstOrDefault(x => ErrorCheck(x));
            string statResponce = depListResponce.FirstOrDefault(x => CheckStat(x));
            string ipResponce = depListResponce.FirstOrDefault(x => CheckIp(x));
            string ipv6Responce = depListResponce.FirstOrDefault(x => CheckIpv6(x));
            string imeiResponce = depListResponce.FirstOrDefault(x => CheckImei(x));
            string iccidResponce = depListResponce.FirstOrDefault(x => CheckIccid(x));
            string passResponce = depListResponce.FirstOrDefault(x => CheckPass(x));
            string extendedStateResponce = depListResponce.FirstOrDefault(x => CheckExtendedModuleState(x));
            string scsdResponce = depListResponce.FirstOrDefault(x => CheckScsd(x));

            // The version token is handled first because ParseStat reads conteiner.Scope, which
            // ParseScsd sets. With the order reversed, a NoReg state would be judged against
            // whatever Scope the container already held.
            if (!string.IsNullOrEmpty(scsdResponce))
            {
                // An error from ParseScsd ends the call before any other field is set or the
                // message is logged.
                MessagingResult result = ParseScsd(ref StatusDisc, scsdResponce);
                if (result.Result == Results.Error)
                {
                    return result;
                }
            }

            if (!string.IsNullOrEmpty(ipDalnovoResponce))
            {
                ParseIpDalnovo(ref StatusDisc, ipDalnovoResponce);
            }

            if (!string.IsNullOrEmpty(errorResponce))
            {
                ParseError(ref StatusDisc, errorResponce);
            }
            else
            {
                // Clearing here means a reply with no error token removes an error left by an
                // earlier reply on the same container.
                StatusDisc.Error = string.Empty;
            }

            if (!string.IsNullOrEmpty(ipResponce))
            {
                ParseIp(ref StatusDisc, ipResponce);
            }

            if (!string.IsNullOrEmpty(statResponce))
            {
                ParseStat(ref StatusDisc, statResponce);
            }

            if (!string.IsNullOrEmpty(imeiResponce))
            {
                ParseImei(ref StatusDisc, imeiResponce);
            }

            if (!string.IsNullOrEmpty(iccidResponce))
            {
                ParseIccid(ref StatusDisc, iccidResponce);
            }

            if (!string.IsNullOrEmpty(extendedStateResponce))
            {
                ParseExtendedState(ref StatusDisc, extendedStateResponce);
            }

            if (!string.IsNullOrEmpty(ipv6Responce))
            {
                ParseIpv6(ref StatusDisc, ipv6Responce);
            }

            // Refresh replays pass true, so the log isn't extended while it is being replayed.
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
                        _NumbAndMessages.Add(_DirectKey, new List<string>() { message });
                    }
                }
                else
                {
                    if (_NumbAndMessages.ContainsKey(phoneNumb))
                    {
                        _NumbAndMessages[phoneNumb].Add(message);
                    }
                    else
                    {
                        _NumbAndMessages.Add(phoneNumb, new List<string>() { message });
                    }
                }
            }


            // The container's Error, as set or cleared above, decides the result.
            if (!string.IsNullOrEmpty(StatusDisc.Error))
            {
                return MessagingResult.Error(StatusDisc.Error);
            }

            return MessagingResult.Success();
        }

        /// <summary>
        /// A 15- or 16-character token is stored whole as the IMEI. Otherwise the value is the text
        /// after the last '_', or after the first ':' when there is no '_', so "IMEI:123" gives
        /// "123". With neither separator, IndexOf returns -1, Substring(0) runs and the whole token
        /// is kept.
        /// </summary>
        private void ParseImei(ref StatusDiscConteiner conteiner, string text)
        {
            if (text.Length == 15 || text.Length == 16)
            {
                conteiner.Imei = text;
                return;
            }

            int lastUnderscoreIndex = text.LastIndexOf('_');

            if (lastUnderscoreIndex == -1)
            {
                lastUnderscoreIndex = text.IndexOf(':');
            }

            conteiner.Imei = text.Substring(lastUnderscoreIndex + 1);
        }

        /// <summary>
        /// Same separator rule as ParseImei: the text after the last '_', else after the first ':',
        /// else the whole token.
        /// </summary>
        private void ParseIp(ref StatusDiscConteiner conteiner, string text)
        {
            int lastUnderscoreIndex = text.LastIndexOf('_');

            if (lastUnderscoreIndex == -1)
            {
                lastUnderscoreIndex = text.IndexOf(':');
            }

            conteiner.Ip = text.Substring(lastUnderscoreIndex + 1);
        }

        private void ParseIpDalnovo(ref StatusDiscConteiner conteiner, string text)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Convert.ToByte(text.Substring(0, 2), 16).ToString());
            sb.Append('.');
            sb.Append(Convert.ToByte(text.Substring(2, 2), 16).ToString());
            sb.Append('.');
            sb.Append(Convert.ToByte(text.Substring(4, 2), 16).ToString());
            sb.Append('.');
            sb.Append(Convert.ToByte(text.Substring(6, 2), 16).ToString());

            conteiner.IpDalnovo = sb.ToString();
        }

        /// <summary>
        /// The hex byte after the separator is a bit field. Bit 0 is antenna out, bit 1 is Ethernet
        /// mode, bit 2 is IP obtained, and bits 5–7 are the server (Dalnovo) state. For example, 0x23
        /// gives antenna out, Ethernet yes, no IP and state 1.
        /// </summary>
        private void ParseStat(ref StatusDiscConteiner conteiner, string text)
        {
            int lastUnderscoreIndex = text.LastIndexOf('_');
            if (lastUnderscoreIndex == -1)
            {
                lastUnderscoreIndex = text.IndexOf(':');
            }

            // Convert.ToByte with base 16 reads the value as hex, so "23" is 0x23. A value above
            // FF, or one with a non-hex character, throws.
            byte antenna = Convert.ToByte(text.Substring(lastUnderscoreIndex + 1), 16);

            if (IsBitSet(antenna, 0))
            {
                conteiner.AnntennStateStr = Resources.Lang_Stat_Ant_Out;
            }
            else
            {
                conteiner.AnntennStateStr = Resources.Lang_Stat_Ant_In;
            }

            if (IsBitSet(antenna, 1))
            {
                conteiner.EthernetMode = Resources.Lang_Yes;
            }
            else
            {
                conteiner.EthernetMode = Resources.Lang_No;
            }

            if (IsBitSet(antenna, 2))
            {
                conteiner.GainIp = Resources.Lang_Yes;
            }
            else
            {
                conteiner.GainIp = Resources.Lang_No;
            }

            // GetBitFrame(x, 5, 3) gives (x >> 5) & 7, so states 0–7. Values not handled leave
            // DalnovoState unchanged.
            DalnovoState state = (DalnovoState)GetBitFrame(antenna, 5, 3);
            switch (state)
            {
                default:
                    break;
                case DalnovoState.NoConnect:
                    conteiner.DalnovoState = Resources.Lang_DalnovoStateNoConnect;
                    break;
                case DalnovoState.SendRequest:
                    conteiner.DalnovoState = Resources.Lang_DalnovoStateWait;
                    break;
                case DalnovoState.GainAns:
                    conteiner.DalnovoState = Resources.Lang_DalnovoStateGainAns;
                    break;
                case DalnovoState.NoReg:
                    // The NoReg text is swapped for the answer-received text when Scope has V0 of
                    // 2 and V1 of 6. Scope comes from the version token of this reply or of an
                    // earlier one on the same container.
                    if (conteiner.Scope.V0 == 2 && conteiner.Scope.V1 == 6)
                    {
                        conteiner.DalnovoState = Resources.Lang_DalnovoStateGainAns;
                    }
                    else
                    {
                        conteiner.DalnovoState = Resources.Lang_DalnovoStateNoReg;
                    }
                    break;
                case DalnovoState.Err:
                    conteiner.DalnovoState = Resources.Lang_DalnovoStateErr;
                    break;
            }
        }

        /// <summary>
        /// Reads the text after the separator as single hex digits. Position 0 is not read,
        /// positions 1 to 5 give the GPRS, MQTT, loader, registration and signal codes, and
        /// position 6 is kept as text for TransiverVers. For "MODULE_STATUS_0123456" the part is
        /// "0123456", so GPRS gets 1, MQTT 2, loader 3, registration 4, signal 5 and TransiverVers
        /// "6". A part shorter than seven characters throws IndexOutOfRangeException, and a non-hex
        /// digit throws FormatException.
        /// </summary>
        private void ParseExtendedState(ref StatusDiscConteiner conteiner, string text)
        {
            int lastUnderscoreIndex = text.LastIndexOf('_');

            if (lastUnderscoreIndex == -1)
            {
                lastUnderscoreIndex = text.IndexOf(':');
            }

            string part = text.Substring(lastUnderscoreIndex + 1);
            GprsCheck((GprsDisc)Convert.ToInt16(part[1].ToString(), 16), ref conteiner);
            // The MQTT digit is cast to SimDisc, and MqttCheck only compares it with SimDisc.Off.
            MqttCheck((SimDisc)Convert.ToInt16(part[2].ToString(), 16), ref conteiner);
            LoaderCheck((NbLoader)Convert.ToInt16(part[3].ToString(), 16), ref conteiner);
            RegistrerionStateCheck((NetRegistrationStatus)Convert.ToInt16(part[4].ToString(), 16), ref conteiner);
            NetSignalCheck((NetSignalLevel)Convert.ToInt16(part[5].ToString(), 16), ref conteiner);

            conteiner.TransiverVers = part[6].ToString();
        }

        /// <summary>
        /// Tokens of 18 to 20 characters are stored whole, and "ERR_CCID" becomes the localized
        /// ICCID error text. Any other token keeps the text after the last '_', or after the first
        /// ':', or the whole token when neither is present, so "CCID:ABC" gives "ABC".
        /// </summary>
        private void ParseIccid(ref StatusDiscConteiner conteiner, string text)
        {
            bool result = true;

            if (text.Length == 18 || text.Length == 19 || text.Length == 20)
            {
                if (result)
                {
                    conteiner.CCID = text;
                }
            }
            else
            {
                if (text == "ERR_CCID")
                {
                    conteiner.CCID = Resources.Lang_IccidErr;
                    return;
                }

                int i = text.LastIndexOf('_');

                if (i == -1)
                {
                    i = text.IndexOf(':');
                }

                conteiner.CCID = text.Substring(i + 1);
            }
        }

        /// <summary>
        /// Falling back to the first ':' rather than the last keeps the address's own colons, so
        /// "IPv6:fe80::1" gives "fe80::1".
        /// </summary>
        private void ParseIpv6(ref StatusDiscConteiner conteiner, string text)
        {
            int lastUnderscoreIndex = text.LastIndexOf('_');

            if (lastUnderscoreIndex == -1)
            {
                lastUnderscoreIndex = text.IndexOf(':');
            }

            conteiner.Ipv6 = text.Substring(lastUnderscoreIndex + 1);
        }

        /// <summary>
        /// The version is the text after the last 'v' of the token, the same part CheckScsd
        /// accepted, and the whole token is kept as ModulVers. Is4_7 is set when V0.V1 is at least
        /// 4.7 (for example 4.7 or 5.0, but not 4.6), and this method only ever sets it to true.
        /// </summary>
        private MessagingResult ParseScsd(ref StatusDiscConteiner conteiner, string text)
        {
            Scsd scsd = Scsd.CreateScsd(text.Substring(text.LastIndexOf('v') + 1));

            conteiner.ModulVers = text;

            if ((scsd.V0 == 4 && scsd.V1 >= 7) || scsd.V0 >= 5)
            {
                conteiner.Is4_7 = true;
            }

            conteiner.Scope = scsd;

            return GainModuleType(scsd.V2.ToString(), scsd.V3.ToString(), ref conteiner);

        }

        /// <summary>
        /// The two characters after the first '_' are read as a decimal code, so "ERR_03" gives 3.
        /// When they aren't a number, int.TryParse leaves 0 and the switch runs on 0. Fewer than
        /// two characters after the '_' throws ArgumentOutOfRangeException, and with no '_' the
        /// code is read from the first two characters of the token.
        /// </summary>
        private void ParseError(ref StatusDiscConteiner conteiner, string text)
        {
            int.TryParse(text.Substring(text.IndexOf('_') + 1, 2), out int intRes);

            if (intRes == (int)ModulResponseErr.ParamValueWriterErr)
            {
                // For the write error, a token longer than six characters carries the parameter
                // number as two hex digits after its last '_'. With the write-error code as NN,
                // "ERR_NN_2A" gives parameter 42, which GetParamName writes in decimal.
                if (text.Length > 6)
                {
                    int indexOfLastSplitChar = text.LastIndexOf('_');
                    byte paramNumber = Convert.ToByte(text.Substring(indexOfLastSplitChar + 1, 2), 16);
                    conteiner.Error = $"{Resources.Lang_ERR05.Substring(0, Resources.Lang_ERR05.Length)}: {GetParamName(paramNumber)}";
                    return;
                }
                else
                {
                    conteiner.Error = Resources.Lang_ERR05;
                    return;
                }
            }

            // Codes that aren't listed get the generic Lang_ERRXX text.
            switch ((ModulResponseErr)intRes)
            {
                case ModulResponseErr.SmsFormatFail:
                    conteiner.Error = Resources.Lang_ERR01;
                    break;
                case ModulResponseErr.WrongPassword:
                    conteiner.Error = Resources.Lang_ERR02;
                    break;
                case ModulResponseErr.UnknownCommandHeader:
                    conteiner.Error = Resources.Lang_ERR03;
                    break;
                case ModulResponseErr.WrongByteCount:
                    conteiner.Error = Resources.Lang_ERR04;
                    break;
                case ModulResponseErr.WrongCommand:
                    conteiner.Error = Resources.Lang_ERR06;
                    break;
                case ModulResponseErr.CheckSumErr:
                    conteiner.Error = "Ошибка контрольной суммы";
                    break;
                default:
                    conteiner.Error = Resources.Lang_ERRXX;
                    break;
            }
        }

        private MessagingResult GainModuleType(string v2, string v3, ref StatusDiscConteiner StatusDisc)
        {

            int.TryParse(v2, out int iv2);
            int.TryParse(v3, out int iv3);

            return MessagingResult.Success();
        }

        private void CsdCheck(CsdDisc numb, ref StatusDiscConteiner StatusDisc)
        {
            switch (numb)
            {
                case CsdDisc.Off:
                    StatusDisc.CsdState = Resources.Lang_Disable;
                    break;
                case CsdDisc.On:
                    StatusDisc.CsdState = Resources.Lang_Enable;
                    break;
                case CsdDisc.Off2:
                    StatusDisc.CsdState = Resources.Lang_Disable;
                    break;
                case CsdDisc.On2:
                    StatusDisc.CsdState = Resources.Lang_Enable;
                    break;
            }
        }

        /// <summary>
        /// Any value other than Off, including values with no named member, shows as enabled.
        /// </summary>
        private void MqttCheck(SimDisc numb, ref StatusDiscConteiner StatusDisc)
        {
            if (numb == SimDisc.Off)
            {
                StatusDisc.MQTTState = Resources.Lang_Disable;
            }
            else
            {
                StatusDisc.MQTTState = Resources.Lang_Enable;
            }
        }

        /// <summary>
        /// Values that aren't listed leave LoaderState as it was.
        /// </summary>
        private void LoaderCheck(NbLoader numb, ref StatusDiscConteiner StatusDisc)
        {
            switch (numb)
            {
                case NbLoader.Off:
                    StatusDisc.LoaderState = Resources.Lang_State_Loader_0;
                    break;
                case NbLoader.On:
                    StatusDisc.LoaderState = Resources.Lang_State_Loader_1;
                    break;
                case NbLoader.Download:
                    StatusDisc.LoaderState = Resources.Lang_State_Loader_2;
                    break;
                case NbLoader.Apply:
                    StatusDisc.LoaderState = Resources.Lang_State_Loader_3;
                    break;
            }
        }

        /// <summary>
        /// Unlike the other checks, an unlisted code here overwrites GprsState with "ERR" instead
        /// of keeping the old text.
        /// </summary>
        private void GprsCheck(GprsDisc numb, ref StatusDiscConteiner StatusDisc)
        {
            switch (numb)
            {
                case GprsDisc.Off:
                    StatusDisc.GprsState = Resources.Lang_Disable;
                    break;
                case GprsDisc.DynamicIp:
                    StatusDisc.GprsState = Resources.Lang_GprsStateDynamicIP;
                    break;
                case GprsDisc.TcpClientDynIp:
                    StatusDisc.GprsState = Resources.Lang_GprsStateTcpClient;
                    break;
                case GprsDisc.RegDalnovo:
                    StatusDisc.GprsState = Resources.Lang_GprsStateDalnovoReg;
                    break;
                case GprsDisc.StaticIp:
                    StatusDisc.GprsState = Resources.Lang_GprsStateStaticIp;
                    break;
                case GprsDisc.TcpStaticIpOpenPort:
                    StatusDisc.GprsState = Resources.Lang_GprsStateTcpStatic;
                    break;
                case GprsDisc.TcpStaticIpClientConnect:
                    StatusDisc.GprsState = Resources.Lang_GprsStateTcpStaticConnect;
                    break;
                case GprsDisc.NiidConfig:
                    StatusDisc.GprsState = Resources.Lang_GprsStateNiddConfig;
                    break;
                case GprsDisc.NiddWork:
                    StatusDisc.GprsState = Resources.Lang_GprsStateNiddWork;
                    break;
                default:
                    StatusDisc.GprsState = "ERR";
                    break;
            }
        }

        private void MeterStateCheck(MeterStatus numb, ref StatusDiscConteiner StatusDisc)
        {
            switch (numb)
            {
                case MeterStatus.Ok:
                    StatusDisc.MeterState = Resources.Lang_MeterStateOk;
                    break;
                case MeterStatus.UnknownMeterOrFail:
                    StatusDisc.MeterState = Resources.Lang_MeterStateUnknownOrFail;
                    StatusDisc.MeterConnectError = true;
                    break;
                case MeterStatus.ReadDateTime1:
                    StatusDisc.MeterState = Resources.Lang_MeterStateReadDateTime1;
                    break;
                case MeterStatus.ReadDateTime2:
                    StatusDisc.MeterState = Resources.Lang_MeterStateReadDateTime2;
                    break;
                case MeterStatus.ReadDateTime3:
                    StatusDisc.MeterState = Resources.Lang_MeterStateReadDateTime3;
                    break;
            }
        }

        /// <summary>
        /// The listed failure and SIM states, like any unlisted value, leave RegistrationState as
        /// it was.
        /// </summary>
        private void RegistrerionStateCheck(NetRegistrationStatus numb, ref StatusDiscConteiner StatusDisc)
        {
            switch (numb)
            {
                case NetRegistrationStatus.NotRegistered:
                    StatusDisc.RegistrationState = Resources.Lang_NetRegStateNotReg;
                    break;

                case NetRegistrationStatus.RegisteredNb:
                    StatusDisc.RegistrationState = Resources.Lang_State_NetRegr_1;
                    break;
                case NetRegistrationStatus.GainIpNb:
                    StatusDisc.RegistrationState = Resources.Lang_State_NetRegr_3;
                    break;

                case NetRegistrationStatus.RegistredNidd:
                    StatusDisc.RegistrationState = Resources.Lang_State_NetRegr_9;
                    break;

                case NetRegistrationStatus.SimNotFound:
                    StatusDisc.RegistrationState = Resources.Lang_State_NetRegr_F;
                    break;

                case NetRegistrationStatus.RegisteredGsm:
                    StatusDisc.RegistrationState = Resources.Lang_State_NetRegr_4;
                    break;
                case NetRegistrationStatus.GainIpGsm:
                    StatusDisc.RegistrationState = Resources.Lang_State_NetRegr_5;
                    break;
                case NetRegistrationStatus.RegisteredCat:
                    StatusDisc.RegistrationState = Resources.Lang_State_NetRegr_6;
                    break;
                case NetRegistrationStatus.GainIpCat:
                    StatusDisc.RegistrationState = Resources.Lang_State_NetRegr_7;
                    break;
                case NetRegistrationStatus.Failure:
                case NetRegistrationStatus.CheckingSim:
                case NetRegistrationStatus.CheckSimRegGsm:
                case NetRegistrationStatus.UnknownErrorSim:
                case NetRegistrationStatus.SimNotInserted:
                case NetRegistrationStatus.NoCoverage:
                case NetRegistrationStatus.SimError:
                default:
                    break;
            }
        }

        private void CurrentFreqCheck(CurrentFrequerency numb, ref StatusDiscConteiner StatusDisc)
        {
            switch (numb)
            {
                case CurrentFrequerency.NotDetermine:
                    StatusDisc.CurrentFreq = Resources.Lang_FrequState0;
                    break;
                case CurrentFrequerency.MHz900:
                    StatusDisc.CurrentFreq = Resources.Lang_FrequState2;
                    break;
                case CurrentFrequerency.MHz1800:
                    StatusDisc.CurrentFreq = Resources.Lang_FrequState3;
                    break;
                case CurrentFrequerency.B1:
                    StatusDisc.CurrentFreq = Resources.Lang_FrequBand1;
                    break;
                case CurrentFrequerency.B3:
                    StatusDisc.CurrentFreq = Resources.Lang_FrequBand3;
                    break;
                case CurrentFrequerency.B5:
                    StatusDisc.CurrentFreq = Resources.Lang_FrequBand5;
                    break;
                case CurrentFrequerency.B7:
                    StatusDisc.CurrentFreq = Resources.Lang_FrequBand7;
                    break;
                case CurrentFrequerency.B8:
                    StatusDisc.CurrentFreq = Resources.Lang_FrequBand8;
                    break;
                case CurrentFrequerency.B20:
                    StatusDisc.CurrentFreq = Resources.Lang_FrequBand20;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Codes outside the ten listed levels leave NetSignal unchanged.
        /// </summary>
        private void NetSignalCheck(NetSignalLevel numb, ref StatusDiscConteiner StatusDisc)
        {
            switch (numb)
            {
                case NetSignalLevel.dBm113:
                    StatusDisc.NetSignal = Resources.Lang_SignalLevel0;
                    break;
                case NetSignalLevel.dBm109:
                    StatusDisc.NetSignal = Resources.Lang_SignalLevel1;
                    break;
                case NetSignalLevel.dBm103:
                    StatusDisc.NetSignal = Resources.Lang_SignalLevel2;
                    break;
                case NetSignalLevel.dBm97:
                    StatusDisc.NetSignal = Resources.Lang_SignalLevel3;
                    break;
                case NetSignalLevel.dBm91:
                    StatusDisc.NetSignal = Resources.Lang_SignalLevel4;
                    break;
                case NetSignalLevel.dBm85:
                    StatusDisc.NetSignal = Resources.Lang_SignalLevel5;
                    break;
                case NetSignalLevel.dBm79:
                    StatusDisc.NetSignal = Resources.Lang_SignalLevel6;
                    break;
                case NetSignalLevel.dBm73:
                    StatusDisc.NetSignal = Resources.Lang_SignalLevel7;
                    break;
                case NetSignalLevel.dBm67:
                    StatusDisc.NetSignal = Resources.Lang_SignalLevel8;
                    break;
                case NetSignalLevel.dBm61:
                    StatusDisc.NetSignal = Resources.Lang_SignalLevel9;
                    break;
            }
        }

        private void SimBalanceCheck(SimBalance numb, ref StatusDiscConteiner StatusDisc)
        {
            switch (numb)
            {
                case SimBalance.Disable:
                    StatusDisc.SimBalance = Resources.Lang_SimBalanceOff;
                    break;
                case SimBalance.EnableOrOk:
                    StatusDisc.SimBalance = Resources.Lang_SimBalanceOnAndOk;
                    break;
                case SimBalance.Fail:
                    StatusDisc.SimBalance = Resources.Lang_SimBalanceFail;
                    break;
                case SimBalance.Empty:
                    StatusDisc.SimBalance = Resources.Lang_SimBalanceEmpty;
                    break;
            }
        }

        /// <summary>
        /// \s+ covers spaces, tabs, '\r' and '\n', so "A\r\n  B " becomes "A B".
        /// </summary>
        private string RemoveSpace(string resp)
        {
            return Regex.Replace(resp, @"\s+", " ").Trim();
        }

        /// <summary>
        /// A token counts as the server address only when it is exactly eight characters of 0–9 and
        /// uppercase A–F. Lowercase hex is rejected, while an eight-digit number also passes.
        /// </summary>
        private bool CheckIpDalnovo(string message)
        {
            bool result = true;

            if (message.Length == 8)
            {
                Regex charRegex = new Regex(@"[^0-9A-F]");
                result = !charRegex.IsMatch(message);
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Any token containing "ERR" is an error token, except "ERR_CCID", which CheckIccid and
        /// ParseIccid treat as an ICCID read failure.
        /// </summary>
        private bool ErrorCheck(string message)
        {
            bool result = true;
            if (!message.Contains("ERR") || message == "ERR_CCID")
            {
                result = false;
            }

            return result;
        }

        private bool CheckStat(string message)
        {
            bool result = true;

            if (!message.Contains("STAT_"))
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// "IPv6" tokens also contain "IP", so the "v6" test keeps them out of the IPv4 field, and
        /// CheckIpv6 picks them up instead.
        /// </summary>
        private bool CheckIp(string message)
        {
            bool result = true;

            if (!message.Contains("IP") || message.Contains("v6"))
            {
                result = false;
            }

            return result;
        }

        private bool CheckIpv6(string message)
        {
            bool result = true;

            if (!message.Contains("IPv6"))
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// True for any token containing "IMEI", or for a bare 15- or 16-character token made only
        /// of digits. char.IsDigit also accepts non-ASCII Unicode decimal digits.
        /// </summary>
        private bool CheckImei(string message)
        {
            bool result = true;

            if (!message.Contains("IMEI"))
            {
                if (message.Length == 15 || message.Length == 16)
                {
                    if (message.ToCharArray().All(x => char.IsDigit(x)))
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                }
                else
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// True for any token containing "CCID", which covers "ERR_CCID", or for an 18- to
        /// 20-character token made only of digits and uppercase letters.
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
                        Regex charRegex = new Regex(@"[^0-9A-Z]");
                        if (charRegex.IsMatch(message))
                        {
                            result = false;
                        }
                    }
                    else
                    {
                        result = false;
                    }
                }
                else
                {
                    result = false;
                }
            }

            if (message.Contains("CCID"))
            {
                result = true;
            }
            if (message == "ERR_CCID")
            {
                result = true;
            }

            return result;
        }

        private bool CheckPass(string message)
        {
            bool result = true;

            if (!message.Contains("PASS"))
            {
                result = false;
            }

            return result;
        }

        private bool CheckExtendedModuleState(string message)
        {
            bool result = true;

            if (!message.Contains("MODULE_STATUS"))
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// A token counts as the version token when it contains a 'v' and Scsd.CreateScsd returns
        /// non-null for the text after the last 'v'.
        /// </summary>
        private bool CheckScsd(string message)
        {
            bool result = true;

            int i = message.LastIndexOf('v');

            if (i == -1)
            {
                result = false;
            }
            else
            {
                Scsd? scsd = Scsd.CreateScsd(message.Substring(i + 1));

                if (scsd == null)
                {
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// For 0x23, bits 0, 1 and 5 are set, so positions 0 and 1 return true and position 2
        /// returns false.
        /// </summary>
        private bool IsBitSet(int b, int pos)
        {
            return (b & (1 << pos)) != 0;
        }

        /// <summary>
        /// The mask is uint.MaxValue shifted right by 32 minus length, so length 3 gives 7, and
        /// 0x23 at position 5 gives 1. length must be 1 to 32: C# takes uint shift counts modulo
        /// 32, so length 0 shifts by 32 as if by 0 and keeps all bits.
        /// </summary>
        private uint GetBitFrame(uint source, int position, int length)
        {
            return (source >> position) & (uint.MaxValue >> (32 - length));
        }

        /// <summary>
        /// Returns the header number in decimal, so 42 becomes "42".
        /// </summary>
        private string GetParamName(byte header)
        {
            return header.ToString();
        }

        /// <summary>
        /// Maps parameter header numbers to display names; 34 and 69 share the connection-channel
        /// text, and 44 uses the fixed text "GEO". The Resources values are read once, when the
        /// class is first initialized, so these names keep the culture in effect at that moment.
        /// </summary>
        public static readonly Dictionary<byte, string> ParamsNames = new Dictionary<byte, string>
        {
            { 42, Resources.Lang_NewPass },
            { 35, Resources.Lang_Apn },
            { 36, Resources.Lang_User },
            { 37, Resources.LangPsw },
            { 38, Resources.Lang_CommServIPorDNS },
            { 39, Resources.LangPort },
            { 40, Resources.Lang_TimeRecc },
            { 46, Resources.Lang_TimeReinit },
            { 34, Resources.Lang_ConnChannel },
            { 43, Resources.LangNtp },
            { 44, "GEO" },
            { 45, Resources.Lang_NarodMon },
            { 58, Resources.Lang_UserPass },
            { 59, Resources.Lang_UserNumb },
            { 60, Resources.Lang_BalanceCheck },
            { 61, Resources.LangAutoInfo },
            { 69, Resources.Lang_ConnChannel },
            { 66, Resources.Lang_MqttLoader },
            { 70, Resources.Lang_HttpLoader },
            { 82, Resources.Lang_MqttSetting },
            { 68, Resources.Lang_NetWork },
            { 64, Resources.Lang_AuthType },
            { 80, Resources.Lang_CellularMode },
            { 81, Resources.Lang_OperatingFreq },
            { 96, Resources.Lang_PdpContext }
        };
    }
}
