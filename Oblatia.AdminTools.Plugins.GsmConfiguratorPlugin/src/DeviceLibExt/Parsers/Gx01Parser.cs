/*
 * Turns text replies from a GSM module into display values on a Gx01ParserModel. ParseResponce
 * collapses whitespace, splits the reply into words and, for each kind of field, picks the first
 * word that the matching Check method accepts. The matching Parse method then decodes that word
 * and writes localized text into the model. Each reply is kept in the model and in a history keyed
 * by phone number or by Direct. Refresh replays that history against the current model, so
 * Clear(false) followed by Refresh rebuilds the model from every stored reply, and the model's
 * Error text decides whether a parse reports success or error.
 */
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.ExchangeUtil;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DirectTools.Utils;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Nb02Lib.ParserReference;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Parsers
{
	public class Gx01Parser : IParser
	{
		/// <summary>
		/// Error codes sent after ERR_ as two decimal digits; ParseError maps each to a resource
		/// text, and handles WrongParamValue (5) on its own so it can name the rejected parameter.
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
		/// Codes for the first MODULE_STATUS digit; 0 and 10 both read as disabled, and 1 and 11
		/// both as enabled.
		/// </summary>
		public enum CsdDisc
		{
			Off,
			On,
			Off2 = 10,
			On2
		}
		/// <summary>
		/// Codes for the second and fourth MODULE_STATUS digits; 4 to 9 and 12 to 14 have no
		/// member.
		/// </summary>
		public enum GprsDisc
		{
			Off,
			DynamicIp,
			TcpClientDynIp,
			RegDalnovo,
			StaticIp = 10,
			TcpStaticIp,
			GprsMiss = 15
		}
		/// <summary>
		/// Codes for the seventh MODULE_STATUS digit; only 0 to 9 are named, so hex digits A to F
		/// leave NetSignal unchanged.
		/// </summary>
		public enum NetSignalLevel
		{
			dBm113 = 0,
			dBm109,
			dBm103,
			dBm97,
			dBm91,
			dBm85,
			dBm79,
			dBm73,
			dBm67,
			dBm61
		}
		/// <summary>
		/// Codes for the fifth MODULE_STATUS digit; 6 to 14 have no member and leave
		/// RegistrationState unchanged.
		/// </summary>
		public enum NetRegistrationStatus
		{
			NotRegistered,
			Registered,
			NetSearch,
			RegistrationRefused,
			UnknownErr,
			ReistrationRouming,
			SimNotFoundOrPin = 15
		}
		public enum SimDisc
		{
			Undiscover,
			Discover
		}
		/// <summary>
		/// Codes for the eighth MODULE_STATUS digit; Empty is 14 and Fail is 15, although Fail is
		/// declared first.
		/// </summary>
		public enum SimBalance
		{
			Disable,
			EnableOrOk,
			Fail = 15,
			Empty = 14
		}
		/// <summary>
		/// Codes for the third MODULE_STATUS digit; 1 to 9, 14 and 15 leave MeterState unchanged.
		/// </summary>
		public enum MeterStatus
		{
			Ok,
			UnknownMeterOrFail = 10,
			ReadDateTime1,
			ReadDateTime2,
			ReadDateTime3
		}
		/// <summary>
		/// Codes for the sixth MODULE_STATUS digit; 5 and above leave CurrentFreq unchanged.
		/// </summary>
		public enum CurrentFrequerency
		{
			NotDetermine,
			MHz850,
			MHz900,
			MHz1800,
			MHz1900
		}

		public enum DalnovoState
		{
			NoConnect,
			SendRequest,
			GainAns,
			NoReg,
			Err
		}

		public enum NbLoader
		{
			Off,
			On = 10,
			Download,
			Apply
		}

		public enum NbClientServer
		{
			Client,
			Server
		}

		/// <summary>
		/// History key for replies that arrived without a phone number. ParseResponce stores under
		/// the same literal, and Refresh turns this key back into a null number.
		/// </summary>
		private const string _DirectKey = "Direct";

		/// <summary>
		/// Current parse target. Clear replaces it with a fresh instance, and replies parsed
		/// afterwards write into the new one.
		/// </summary>
		public Gx01ParserModel Model { get; set; } = new Gx01ParserModel();

		/// <summary>
		/// Raw replies in arrival order, grouped by sender phone number or by the Direct key.
		/// Refresh replays them, and Clear empties them only when asked.
		/// </summary>
		public Dictionary<string, List<string>> _NumbAndMessages = new();

		/// <summary>
		/// RemoveSpace has already collapsed every whitespace run into one space, so the split in
		/// effect yields the space-separated words of the reply.
		/// </summary>
		private string[] StateSplitSeparator = new string[] { "\r\n", " ", "  ", "\n\n", "\n\r", "\r\r" };

		private int count;

		/// <summary>
		/// Passing false keeps the reply history, so a later Refresh can rebuild the new model from
		/// it.
		/// </summary>
		public void Clear(bool clearInboundMessages = true)
		{
			Model = new Gx01ParserModel();
			if (clearInboundMessages)
			{
				_NumbAndMessages.Clear();
			}
		}

		public Gx01ParserModel GetModel()
		{
			return Model;
		}

		/// <summary>
		/// Returns the same Model instance as GetModel, exposed through the base type.
		/// </summary>
		public ParserModelBase GetParserModel()
		{
			return Model;
		}

		/// <summary>
		/// Replays every stored reply with refresh set, so nothing is added to the history again.
		/// Direct entries are passed with a null number, which matches how they were stored.
		/// Replies are applied group by group in the dictionary's enumeration order, and where two
		/// replies set the same field the one applied later wins.
		/// </summary>
		public void Refresh()
		{
			foreach (KeyValuePair<string, List<string>> KeyMessge in _NumbAndMessages)
			{
				foreach (string item in KeyMessge.Value)
				{
					if (KeyMessge.Key == _DirectKey)
					{
						ParseResponce(item, null, refresh: true);
					}
					else
					{
						ParseResponce(item, KeyMessge.Key, refresh: true);
					}
				}
			}
		}

		/// <summary>
		/// Parses one reply into Model. It returns Error with the model's Error text when the reply
		/// carried an error word, and Success otherwise.
		/// </summary>
		public MessagingResult ParseResponce(string message, string phoneNumb, bool refresh = false)
		{
			// A reply that contains both OK and ERROR counts as success. Nothing is parsed or
			// stored, and any earlier Error text stays in the model.
			if (message.Contains("OK") && message.Contains("ERROR"))
			{
				return MessagingResult.Success();
			}
			MessagingResult.Success();
			// Normalizing first matters in two places: tokens split on single spaces, and the
			// duplicate check below compares normalized text. Two replies that differ only in
			// whitespace are therefore stored once in IncomingMessages.
			message = RemoveSpace(message);
			List<string> tokens = message.Split(StateSplitSeparator, StringSplitOptions.RemoveEmptyEntries).ToList();
			Gx01ParserModel model = Model;
			if (!model.IncomingMessages.Contains(message))
			{
				model.IncomingMessages.Add(message);
			}
			// Each field takes only the first token its check accepts, so later matching tokens in
			// the same reply are ignored. The checks are independent, so one token can satisfy
			// several of them and feed several fields.
			string ipDalnovoToken = tokens.FirstOrDefault((string x) => CheckIpDalnovo(x));
			string errorToken = tokens.FirstOrDefault((string x) => ErrorCheck(x));
			string statToken = tokens.FirstOrDefault((string x) => CheckStat(x));
			string ipToken = tokens.FirstOrDefault((string x) => CheckIp(x));
			string ipv6Token = tokens.FirstOrDefault((string x) => CheckIpv6(x));
			string imeiToken = tokens.FirstOrDefault((string x) => CheckImei(x));
			string iccidToken = tokens.FirstOrDefault((string x) => CheckIccid(x));
			string passToken = tokens.FirstOrDefault((string x) => CheckPass(x));
			string extendedStateToken = tokens.FirstOrDefault((string x) => CheckExtendedModuleState(x));
			string scsdToken = tokens.FirstOrDefault((string x) => CheckScsd(x));
			// The version token is handled first and is the only one that can end the parse early.
			// At that point the reply is already in IncomingMessages but not yet in the per-number
			// history.
			if (!string.IsNullOrEmpty(scsdToken))
			{
				MessagingResult messagingResult = ParseScsd(ref model, scsdToken);
				if (messagingResult.Result == Results.Error)
				{
					return messagingResult;
				}
			}
			if (!string.IsNullOrEmpty(ipDalnovoToken))
			{
				ParseIpDalnovo(ref model, ipDalnovoToken);
			}
			// A reply without an error word clears any earlier Error, so the result returned below
			// reflects only this reply.
			if (!string.IsNullOrEmpty(errorToken))
			{
				ParseError(ref model, errorToken);
			}
			else
			{
				model.Error = string.Empty;
			}
			if (!string.IsNullOrEmpty(ipToken))
			{
				ParseIp(ref model, ipToken);
			}
			// Stat is parsed before the extended state. When a reply carries both, CsdState ends
			// with the MODULE_STATUS value whenever its first digit is a known code.
			if (!string.IsNullOrEmpty(statToken))
			{
				ParseStat(ref model, statToken);
			}
			if (!string.IsNullOrEmpty(imeiToken))
			{
				ParseImei(ref model, imeiToken);
			}
			if (!string.IsNullOrEmpty(iccidToken))
			{
				ParseIccid(ref model, iccidToken);
			}
			if (!string.IsNullOrEmpty(extendedStateToken))
			{
				ParseExtendedState(ref model, extendedStateToken);
			}
			if (!string.IsNullOrEmpty(ipv6Token))
			{
				ParseIpv6(ref model, ipv6Token);
			}
			// Only new replies go into the history; replays from Refresh pass refresh, so the
			// history does not grow on each replay.
			if (!refresh)
			{
				if (string.IsNullOrEmpty(phoneNumb))
				{
					if (_NumbAndMessages.ContainsKey("Direct"))
					{
						_NumbAndMessages["Direct"].Add(message);
					}
					else
					{
						_NumbAndMessages.Add("Direct", new List<string> { message });
					}
				}
				else if (_NumbAndMessages.ContainsKey(phoneNumb))
				{
					_NumbAndMessages[phoneNumb].Add(message);
				}
				else
				{
					_NumbAndMessages.Add(phoneNumb, new List<string> { message });
				}
			}
			if (!string.IsNullOrEmpty(model.Error))
			{
				return MessagingResult.Error(model.Error);
			}
			return MessagingResult.Success();
		}

		/// <summary>
		/// Re-parses every reply already in the model against the model itself. The stored replies
		/// are already normalized, so the duplicate check finds them and the list being enumerated
		/// does not grow. Because refresh is false and no number is given, each one is also
		/// appended again under the Direct key.
		/// </summary>
		public void Update()
		{
			foreach (string incomingMessage in Model.IncomingMessages)
			{
				ParseResponce(incomingMessage, null);
			}
		}

		/// <summary>
		/// A bare 15- or 16-character token is taken as the IMEI as is. Otherwise the value is the
		/// text after the last '_' or, failing that, the first ':'. When neither is present, separatorIndex +
		/// 1 is 0 and the whole token is kept.
		/// </summary>
		private void ParseImei(ref Gx01ParserModel conteiner, string text)
		{
			if (text.Length == 15 || text.Length == 16)
			{
				conteiner.Imei = text;
				return;
			}
			int separatorIndex = text.LastIndexOf('_');
			if (separatorIndex == -1)
			{
				separatorIndex = text.IndexOf(':');
			}
			conteiner.Imei = text.Substring(separatorIndex + 1);
		}

		private void ParseIp(ref Gx01ParserModel conteiner, string text)
		{
			int separatorIndex = text.LastIndexOf('_');
			if (separatorIndex == -1)
			{
				separatorIndex = text.IndexOf(':');
			}
			conteiner.Ip = text.Substring(separatorIndex + 1);
		}

		/// <summary>
		/// Reads the eight characters accepted by CheckIpDalnovo as four hex bytes in order, so
		/// C0A80001 becomes 192.168.0.1. The length check in CheckIpDalnovo guarantees that all
		/// four Substring calls stay in range.
		/// </summary>
		private void ParseIpDalnovo(ref Gx01ParserModel conteiner, string text)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(Convert.ToByte(text.Substring(0, 2), 16).ToString());
			stringBuilder.Append('.');
			stringBuilder.Append(Convert.ToByte(text.Substring(2, 2), 16).ToString());
			stringBuilder.Append('.');
			stringBuilder.Append(Convert.ToByte(text.Substring(4, 2), 16).ToString());
			stringBuilder.Append('.');
			stringBuilder.Append(Convert.ToByte(text.Substring(6, 2), 16).ToString());
			conteiner.IpDalnovo = stringBuilder.ToString();
		}

		/// <summary>
		/// The value after the separator is one hex byte. Bits 0 to 3 are flags, and bits 5 to 7
		/// hold the DalnovoState code. Values 5 to 7 match no case, so DalnovoState keeps its previous
		/// text.
		/// </summary>
		private void ParseStat(ref Gx01ParserModel conteiner, string text)
		{
			int separatorIndex = text.LastIndexOf('_');
			if (separatorIndex == -1)
			{
				separatorIndex = text.IndexOf(':');
			}
			// Example: STAT_45 gives 0x45 = 0100 0101. That means CSD enabled, Ethernet no, IP
			// gained yes, TCP no, and bits 5 to 7 equal 2, which is GainAns. A value that is not
			// hex or does not fit in a byte makes Convert.ToByte throw.
			byte stat = Convert.ToByte(text.Substring(separatorIndex + 1), 16);
			if (IsBitSet(stat, 0))
			{
				conteiner.CsdState = Main.GetString("Lang_Enable", ResourceSource.UsbGsmTools);
			}
			else
			{
				conteiner.CsdState = Main.GetString("Lang_Disable", ResourceSource.UsbGsmTools);
			}
			if (IsBitSet(stat, 1))
			{
				conteiner.EthernetMode = Main.GetString("Lang_Yes", ResourceSource.UsbGsmTools);
			}
			else
			{
				conteiner.EthernetMode = Main.GetString("Lang_No", ResourceSource.UsbGsmTools);
			}
			if (IsBitSet(stat, 2))
			{
				conteiner.GainIp = Main.GetString("Lang_Yes", ResourceSource.UsbGsmTools);
			}
			else
			{
				conteiner.GainIp = Main.GetString("Lang_No", ResourceSource.UsbGsmTools);
			}
			if (IsBitSet(stat, 3))
			{
				conteiner.TcpConnect = Main.GetString("Lang_Yes", ResourceSource.UsbGsmTools);
			}
			else
			{
				conteiner.TcpConnect = Main.GetString("Lang_No", ResourceSource.UsbGsmTools);
			}
			switch ((DalnovoState)GetBitFrame(stat, 5, 3))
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
					conteiner.DalnovoState = Main.GetString("Lang_DalnovoStateNoReg", ResourceSource.UsbGsmTools);
					break;

				case DalnovoState.Err:
					conteiner.DalnovoState = Main.GetString("Lang_DalnovoStateErr", ResourceSource.UsbGsmTools);
					break;
			}
		}

		/// <summary>
		/// The tag MODULE_STATUS itself contains '_', so the last underscore is always found and
		/// the ':' fallback cannot apply; the state digits must follow the last underscore. At
		/// least eight digits are needed: a shorter value makes indexing throw, and a non-hex digit
		/// makes Convert throw.
		/// </summary>
		private void ParseExtendedState(ref Gx01ParserModel conteiner, string text)
		{
			int separatorIndex = text.LastIndexOf('_');
			if (separatorIndex == -1)
			{
				separatorIndex = text.IndexOf(':');
			}
			string stateDigits = text.Substring(separatorIndex + 1);
			// Digit positions are 0 CSD, 1 GPRS, 2 meter, 3 second socket, 4 registration, 5
			// frequency, 6 signal and 7 SIM balance. The calls run in a different order from the
			// digits, but each one sets its own field. Example: MODULE_STATUS_A1001291 gives CSD
			// disabled (10, Off2), GPRS dynamic IP, meter OK, second socket off, registered, 900
			// MHz, signal level 9 and balance OK.
			CsdCheck((CsdDisc)Convert.ToInt16(stateDigits[0].ToString(), 16), ref conteiner);
			CurrentFreqCheck((CurrentFrequerency)Convert.ToInt16(stateDigits[5].ToString(), 16), ref conteiner);
			GprsCheck((GprsDisc)Convert.ToInt16(stateDigits[1].ToString(), 16), ref conteiner);
			GprsSecondSocketCheck((GprsDisc)Convert.ToInt16(stateDigits[3].ToString(), 16), ref conteiner);
			MeterStateCheck((MeterStatus)Convert.ToInt16(stateDigits[2].ToString(), 16), ref conteiner);
			RegistrerionStateCheck((NetRegistrationStatus)Convert.ToInt16(stateDigits[4].ToString(), 16), ref conteiner);
			NetSignalCheck((NetSignalLevel)Convert.ToInt16(stateDigits[6].ToString(), 16), ref conteiner);
			SimBalanceCheck((SimBalance)Convert.ToInt16(stateDigits[7].ToString(), 16), ref conteiner);
		}

		/// <summary>
		/// Known meter codes pick a resource text, and other codes leave MeterState as it was. The
		/// texts come from the resource class directly rather than through Main.GetString.
		/// </summary>
		private void MeterStateCheck(MeterStatus numb, ref Gx01ParserModel StatusDisc)
		{
			switch (numb)
			{
				case MeterStatus.Ok:
					StatusDisc.MeterState = GsmUsbModemTools.Properties.Resources.Lang_MeterStateOk;
					break;

				case MeterStatus.UnknownMeterOrFail:
					StatusDisc.MeterState = GsmUsbModemTools.Properties.Resources.Lang_MeterStateUnknownOrFail;
					break;

				case MeterStatus.ReadDateTime1:
					StatusDisc.MeterState = GsmUsbModemTools.Properties.Resources.Lang_MeterStateReadDateTime1;
					break;

				case MeterStatus.ReadDateTime2:
					StatusDisc.MeterState = GsmUsbModemTools.Properties.Resources.Lang_MeterStateReadDateTime2;
					break;

				case MeterStatus.ReadDateTime3:
					StatusDisc.MeterState = GsmUsbModemTools.Properties.Resources.Lang_MeterStateReadDateTime3;
					break;
			}
		}

		/// <summary>
		/// Any token of 18 to 20 characters is stored whole, including one that carries a CCID
		/// prefix. ERR_CCID becomes the localized error text, and only other tokens are cut after
		/// the last '_' or the first ':'.
		/// </summary>
		private void ParseIccid(ref Gx01ParserModel conteiner, string text)
		{
			bool flag = true;
			if (text.Length == 18 || text.Length == 19 || text.Length == 20)
			{
				if (flag)
				{
					conteiner.CCID = text;
				}
				return;
			}
			if (text == "ERR_CCID")
			{
				conteiner.CCID = Main.GetString("Lang_IccidErr", ResourceSource.UsbGsmTools);
				return;
			}
			int separatorIndex = text.LastIndexOf('_');
			if (separatorIndex == -1)
			{
				separatorIndex = text.IndexOf(':');
			}
			conteiner.CCID = text.Substring(separatorIndex + 1);
		}

		/// <summary>
		/// With no '_' the value starts after the first ':', so the address keeps its own colons:
		/// IPv6:fe80::1 gives fe80::1. An '_' anywhere in the token takes precedence over the
		/// colon.
		/// </summary>
		private void ParseIpv6(ref Gx01ParserModel conteiner, string text)
		{
			int separatorIndex = text.LastIndexOf('_');
			if (separatorIndex == -1)
			{
				separatorIndex = text.IndexOf(':');
			}
			conteiner.Ipv6 = text.Substring(separatorIndex + 1);
		}

		/// <summary>
		/// ModulVers keeps the whole token, while Scope holds the Scsd built from the text after
		/// the last 'v', the same text CheckScsd already accepted. The result of GainModuleType is
		/// what ParseResponce checks for its early return.
		/// </summary>
		private MessagingResult ParseScsd(ref Gx01ParserModel conteiner, string text)
		{
			Scsd scsd = Scsd.CreateScsd(text.Substring(text.LastIndexOf('v') + 1));
			conteiner.ModulVers = text;
			conteiner.Scope = scsd;
			return GainModuleType(scsd.V2.ToString(), scsd.V3.ToString(), ref conteiner);
		}

		private void ParseError(ref Gx01ParserModel conteiner, string text)
		{
			// The two characters after the first '_' are read as a decimal code, so ERR_05 gives
			// 5. A token without '_' reads its first two characters, and a code that does not
			// parse stays 0; both cases fall to the default text. Fewer than two characters after
			// the '_' make Substring throw.
			int.TryParse(text.Substring(text.IndexOf('_') + 1, 2), out var result);
			if (result == (int)ModulResponseErr.WrongParamValue)
			{
				// Longer forms carry the parameter header as two hex characters after the last
				// '_'. ERR_05_1A gives header 26 and the ERR05 text followed by ': 26', while
				// ERR_05 is only six characters and gets the plain text.
				if (text.Length > 6)
				{
					int separatorIndex = text.LastIndexOf('_');
					byte header = Convert.ToByte(text.Substring(separatorIndex + 1, 2), 16);
					conteiner.Error = Main.GetString("Lang_ERR05", ResourceSource.UsbGsmTools).Substring(0, Main.GetString("Lang_ERR05", ResourceSource.UsbGsmTools).Length) + ": " + GetParamName(header);
				}
				else
				{
					conteiner.Error = Main.GetString("Lang_ERR05", ResourceSource.UsbGsmTools);
				}
				return;
			}
			switch ((ModulResponseErr)result)
			{
				case ModulResponseErr.SmsFormatFail:
					conteiner.Error = Main.GetString("Lang_ERR01", ResourceSource.UsbGsmTools);
					break;

				case ModulResponseErr.WrongPassword:
					conteiner.Error = Main.GetString("Lang_ERR02", ResourceSource.UsbGsmTools);
					break;

				case ModulResponseErr.UnknownCommandHeader:
					conteiner.Error = Main.GetString("Lang_ERR03", ResourceSource.UsbGsmTools);
					break;

				case ModulResponseErr.WrongByteCount:
					conteiner.Error = Main.GetString("Lang_ERR04", ResourceSource.UsbGsmTools);
					break;

				case ModulResponseErr.WrongCommand:
					conteiner.Error = Main.GetString("Lang_ERR06", ResourceSource.UsbGsmTools);
					break;

				case ModulResponseErr.CheckSumErr:
					conteiner.Error = Main.GetString("Lang_ERR07", ResourceSource.UsbGsmTools);
					break;

				default:
					conteiner.Error = Main.GetString("Lang_ERRXX", ResourceSource.UsbGsmTools);
					break;
			}
		}

		private MessagingResult GainModuleType(string v2, string v3, ref Gx01ParserModel StatusDisc)
		{
			int.TryParse(v2, out var _);
			int.TryParse(v3, out var _);
			return MessagingResult.Success();
		}

		/// <summary>
		/// Codes 2 to 9 and 12 to 15 leave CsdState as ParseStat or an earlier reply set it.
		/// </summary>
		private void CsdCheck(CsdDisc numb, ref Gx01ParserModel StatusDisc)
		{
			switch (numb)
			{
				case CsdDisc.Off:
					StatusDisc.CsdState = Main.GetString("Lang_Disable", ResourceSource.UsbGsmTools);
					break;

				case CsdDisc.On:
					StatusDisc.CsdState = Main.GetString("Lang_Enable", ResourceSource.UsbGsmTools);
					break;

				case CsdDisc.Off2:
					StatusDisc.CsdState = Main.GetString("Lang_Disable", ResourceSource.UsbGsmTools);
					break;

				case CsdDisc.On2:
					StatusDisc.CsdState = Main.GetString("Lang_Enable", ResourceSource.UsbGsmTools);
					break;
			}
		}

		private void LoaderCheck(NbLoader numb, ref Gx01ParserModel StatusDisc)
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
		/// Unlike the other mappings, an unknown code here overwrites GprsState with the literal
		/// ERR instead of leaving the previous state in place.
		/// </summary>
		private void GprsCheck(GprsDisc numb, ref Gx01ParserModel StatusDisc)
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
		/// Uses the same code table as GprsCheck, fed from the fourth digit and written to the
		/// second-socket field.
		/// </summary>
		private void GprsSecondSocketCheck(GprsDisc numb, ref Gx01ParserModel StatusDisc)
		{
			switch (numb)
			{
				case GprsDisc.Off:
					StatusDisc.GprsSecondSocketState = Main.GetString("Lang_Disable", ResourceSource.UsbGsmTools);
					break;

				case GprsDisc.DynamicIp:
					StatusDisc.GprsSecondSocketState = Main.GetString("Lang_GprsStateDynamicIP", ResourceSource.UsbGsmTools);
					break;

				case GprsDisc.TcpClientDynIp:
					StatusDisc.GprsSecondSocketState = Main.GetString("Lang_GprsStateTcpClient", ResourceSource.UsbGsmTools);
					break;

				case GprsDisc.RegDalnovo:
					StatusDisc.GprsSecondSocketState = Main.GetString("Lang_GprsStateDalnovoReg", ResourceSource.UsbGsmTools);
					break;

				case GprsDisc.StaticIp:
					StatusDisc.GprsSecondSocketState = Main.GetString("Lang_GprsStateStaticIp", ResourceSource.UsbGsmTools);
					break;

				case GprsDisc.TcpStaticIp:
					StatusDisc.GprsSecondSocketState = Main.GetString("Lang_GprsStateTcpStatic", ResourceSource.UsbGsmTools);
					break;

				case GprsDisc.GprsMiss:
					StatusDisc.GprsSecondSocketState = Main.GetString("Lang_GprsStateMiss", ResourceSource.UsbGsmTools);
					break;

				default:
					StatusDisc.GprsSecondSocketState = "ERR";
					break;
			}
		}

		private void RegistrerionStateCheck(NetRegistrationStatus numb, ref Gx01ParserModel StatusDisc)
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

		private void CurrentFreqCheck(CurrentFrequerency numb, ref Gx01ParserModel StatusDisc)
		{
			switch (numb)
			{
				case CurrentFrequerency.NotDetermine:
					StatusDisc.CurrentFreq = Main.GetString("Lang_FrequState0", ResourceSource.UsbGsmTools);
					break;

				case CurrentFrequerency.MHz850:
					StatusDisc.CurrentFreq = Main.GetString("Lang_FrequState1", ResourceSource.UsbGsmTools);
					break;

				case CurrentFrequerency.MHz900:
					StatusDisc.CurrentFreq = Main.GetString("Lang_FrequState2", ResourceSource.UsbGsmTools);
					break;

				case CurrentFrequerency.MHz1800:
					StatusDisc.CurrentFreq = Main.GetString("Lang_FrequState3", ResourceSource.UsbGsmTools);
					break;

				case CurrentFrequerency.MHz1900:
					StatusDisc.CurrentFreq = Main.GetString("Lang_FrequState4", ResourceSource.UsbGsmTools);
					break;
			}
		}

		private void NetSignalCheck(NetSignalLevel numb, ref Gx01ParserModel StatusDisc)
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
		/// Empty (14) and Fail (15) are matched explicitly, and codes 2 to 13 leave SimBalance
		/// unchanged.
		/// </summary>
		private void SimBalanceCheck(SimBalance numb, ref Gx01ParserModel StatusDisc)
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

		/// <summary>
		/// Collapses any whitespace run, including CR and LF, into one space and trims both ends,
		/// so the same reply always normalizes to the same string.
		/// </summary>
		private string RemoveSpace(string resp)
		{
			resp = Regex.Replace(resp, "\\s+", " ").Trim();
			return resp;
		}

		/// <summary>
		/// Accepts exactly eight characters, each 0-9 or uppercase A-F, so ParseIpDalnovo always
		/// finds four hex pairs; lowercase hex is rejected.
		/// </summary>
		private bool CheckIpDalnovo(string message)
		{
			bool result = true;
			if (message.Length == 8)
			{
				Regex regex = new Regex("[^0-9A-F]");
				result = !regex.IsMatch(message);
			}
			else
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Any token containing ERR counts, except the exact text ERR_CCID, which the ICCID check
		/// and parser treat as an ICCID read failure. A longer token that merely starts with
		/// ERR_CCID is still treated as an error.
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
		/// Accepts a token containing IP unless it also contains v6, which leaves IPv6 tokens to
		/// CheckIpv6. Both tests are case-sensitive, so a token spelled IPV6 counts as an IP token.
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
		/// A token with IMEI anywhere in it is accepted; otherwise only a bare run of 15 or 16
		/// digits is, and ParseImei then stores that run unchanged.
		/// </summary>
		private bool CheckImei(string message)
		{
			bool result = true;
			if (!message.Contains("IMEI"))
			{
				if (message.Length == 15 || message.Length == 16)
				{
					if (message.ToCharArray().All((char x) => char.IsDigit(x)))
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
		/// Any token containing CCID is accepted, which also covers ERR_CCID; otherwise only a bare
		/// token of 18 to 20 letters or digits is.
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
						Regex regex = new Regex("[^0-9A-Za-z]");
						if (regex.IsMatch(message))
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
		/// Accepts a token that has a 'v' and whose text after the last 'v' Scsd.CreateScsd turns
		/// into a non-null object. ParseScsd builds that object again from the same text.
		/// </summary>
		private bool CheckScsd(string message)
		{
			bool result = true;
			int vIndex = message.LastIndexOf('v');
			if (vIndex == -1)
			{
				result = false;
			}
			else if (Scsd.CreateScsd(message.Substring(vIndex + 1)) == null)
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// True when bit pos, counted from 0 at the least significant end, is 1; for 0x45, bits 0,
		/// 2 and 6 are set.
		/// </summary>
		private bool IsBitSet(int b, int pos)
		{
			return (b & (1 << pos)) != 0;
		}

		/// <summary>
		/// Shifts the field down and keeps its low length bits. For length 3 the mask is
		/// uint.MaxValue &gt;&gt; 29 = 7, so GetBitFrame(0x45, 5, 3) = 2. C# masks a uint shift
		/// count to five bits, so length 0 gives a full mask rather than zero.
		/// </summary>
		private uint GetBitFrame(uint source, int position, int length)
		{
			return (source >> position) & (uint.MaxValue >> (32 - length));
		}

		/// <summary>
		/// Returns the header byte as decimal text, so ParseError shows the parameter as a number
		/// such as 26.
		/// </summary>
		private string GetParamName(byte header)
		{
			return header.ToString();
		}
	}
}
