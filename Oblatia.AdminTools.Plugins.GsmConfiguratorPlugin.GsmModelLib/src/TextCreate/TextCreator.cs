using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.Properties;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.Utils;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime;
using System.Text;
using System.Text.RegularExpressions;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.TextCreate
{
	public class TextCreator
	{
		private static string[] StateSplitSeparator = ["\r\n", "\n\n", "\n\r", "\r\r", " "];

		private const string BEGINNING_SMS = "01";

		private const string END_PASSWORD = "02";

		private const string END_PARAMETER = "17";

		private const string END_STRING = "00";

		private const string BOOL_TRUE = "01";

		private const string BOOL_FALSE = "FF";

		private const string END_SMS = "03";

		private const string COMMAND_HEADER = "2F";

		private const string COMMAND_HEADER_READ_SETTING = "05";

		private const string COMMAND_HEADER_REQUEST_STATUS = "01";

		private const string COMMAND_HEADER_REQUEST_MCVAL = "0B";

		private const string COMMAND_HEADER_IMEI = "09";

		private const string COMMAND_HEADER_IP = "0A";

		private const string COMMAND_HEADER_IPv6 = "0C";

		private const string COMMAND_HEADER_ICCID = "06";

		private const string COMMAND_HEADER_ANTENNA_CHANGE = "0D";

		private const string COMMAND_EMPTY_VALUE = "FFFF";

		private const byte STH = 1;

		private const byte ETH = 2;

		private const byte ETX = 3;

		private const byte EOP = 23;

		private const string START_COMMAND_AT = "AT+";

		private const string END_COMMAND_AT = "?";

		private const string STRING_SEPARATOR = "\n";

		public enum ModeSimSwitch
		{
			Force,
			Prior
		}

		public enum ValueSimSwitchSimNumber
		{
			sim1,
			sim2
		}

		public enum WorkingModeCtrl
		{
			auto,
			server,
			client1,
			client2,
			NIDD
		}

		public enum AuthTypeCeGsmCtrl
		{
			None,
			PAP,
			CHAP
		}

		public enum IpTransport
		{
			TCP,
			UDP
		}

		public enum SmsCrcValues
		{
			disabled,
			enabled
		}

		public enum AntennaSwitchCtrl
		{
			externalAntenna,
			internalAntenna,
			autoDetect
		}

		public static string[] NetMode = ["AUTO", "GSM", "NB"];

		/// <summary>
		/// Parses a legacy hex SMS into model parameters. Each parameter consumes its own bytes
		/// through SetValue(ref list). Unknown headers are skipped up to and including the next
		/// end-of-parameter byte 23.
		/// </summary>
		public static void SetTextFromSmsLegacy(GsmModel model, string message)
		{
			ObservableCollection<GsmParameter> parametrs = model.GetParametrs();
			List<byte> list = HexStringToBytes(message);
			// Everything from the last ETX (3) onward is dropped. If there is no 3, LastIndexOf
			// returns -1 and RemoveRange throws.
			int num = list.LastIndexOf(3);
			list.RemoveRange(num, list.Count - num);
			while (list.Count > 0)
			{
				GsmParameter gsmParameter = parametrs.FirstOrDefault((GsmParameter p) => p.Header == list[0]);
				if (gsmParameter == null)
				{
					if (list[0] == 3)
					{
						list.RemoveAt(0);
						continue;
					}
					Console.WriteLine($"Не нашелся параметр: {list[0]:X2}");
					// Everything up to and including the next byte 23 is removed, or the rest of
					// the list when there is none.
					int num2 = list.IndexOf(23);
					if (num2 >= 0)
					{
						list.RemoveRange(0, num2 + 1);
					}
					else
					{
						list.Clear();
					}
					continue;
				}
				list.RemoveAt(0);
				// For header 97 a leading 0 is replaced by 255 before decoding, and for header 61
				// a leading 255 becomes 0. Each is the opposite encoding of the other value.
				if (gsmParameter.Header == 97 && list[0] == 0)
				{
					list.RemoveAt(0);
					list.Insert(0, byte.MaxValue);
				}
				if (gsmParameter.Header == 61 && list[0] == 255)
				{
					list[0] = 0;
				}
				// For header 68 on "GSM 2G + 4G" in the matching firmware range, a value sent one
				// byte short is widened. A zero is prepended, or when exactly two bytes precede 23
				// they are swapped, so SetValue reads the full-width value.
				if (gsmParameter.Header == 68 && ModuleVers.CheckOnEntry(ModuleVers.CreateRandomVersFromDiap("2.20", "0.0"), new ModuleVers(model.FrimwareVersionFrom), new ModuleVers(model.FrimwareVersionBefore)) && model.ModulName == "GSM 2G + 4G" && (list[1] == 23 || (list[2] == 23 && list.Count == 3)))
				{
					if (list.Count >= 3)
					{
						if (list[2] != 23)
						{
							list.Insert(0, 0);
						}
						else
						{
							list.Reverse(0, 2);
						}
					}
					else
					{
						list.Insert(0, 0);
					}
				}
				gsmParameter.SetValue(ref list);
			}
		}

		/// <summary>
		/// Walks the same legacy framing, but marks each known parameter as unset with int.MinValue
		/// and cuts its bytes instead of decoding them.
		/// </summary>
		public static void SetTextFromSmsFalse(GsmModel model, string message)
		{
			ObservableCollection<GsmParameter> parametrs = model.GetParametrs();
			List<byte> list = HexStringToBytes(message);
			int num = list.LastIndexOf(3);
			list.RemoveRange(num, list.Count - num);
			while (list.Count > 0)
			{
				GsmParameter gsmParameter = parametrs.FirstOrDefault((GsmParameter p) => p.Header == list[0]);
				if (gsmParameter != null)
				{
					gsmParameter.GsmValues.ForEach(delegate(IGsmValue x)
					{
						x.Value = int.MinValue;
					});
					gsmParameter.CutSms(ref list);
					continue;
				}
				if (list[0] == 3)
				{
					list.RemoveAt(0);
					continue;
				}
				Console.WriteLine($"Не нашелся параметр: {list[0]:X2}");
				int num2 = list.IndexOf(23);
				if (num2 >= 0)
				{
					list.RemoveRange(0, num2 + 1);
				}
				else
				{
					list.Clear();
				}
			}
		}

		public static void SetTextFromSms_GSMctrl(GsmModel model, string message)
		{
			ObservableCollection<GsmParameter> parameters = model.GetParametrs();
			// Each line is split on '=' not preceded by a backslash, so an escaped "\=" stays
			// inside the value. Lines that do not split into exactly two fields are ignored.
			var list = (from l in message.Split("\r\n", StringSplitOptions.None)
				select Regex.Split(l, "(?<!\\\\)=") into fields
				where fields.Length == 2
				select new { Header = fields[0], Value = fields[1] }).ToList();
			foreach (var messageParam in list)
			{
				GsmParameter gsmParameter = parameters.FirstOrDefault((GsmParameter p) => p.CtrlHeader == messageParam.Header);
				// Values are split on commas that are not escaped. Extra fields beyond the
				// parameter's value count are dropped.
				string[] array = Regex.Split(messageParam.Value, "(?<!\\\\),");
				if (gsmParameter != null)
				{
					for (int i = 0; i < array.Length; i++)
					{
						if (gsmParameter.GsmValues.Count > i)
						{
							gsmParameter.GsmValues[i].Value = array[i];
						}
					}
				}
				// Every header is also offered to a group request, whether or not it matched a
				// parameter.
				SetValuesInGroupResponse(model, messageParam.Header, array);
			}
		}

		public static void SetTextFromModule_GSMctrl(GsmModel model, string message, ILogger logger)
		{
			ObservableCollection<GsmParameter> parameters = model.GetParametrs();
			List<string> list = [];
			// An MStatCheck reply spans several lines, so it is flattened into one line. Other
			// replies are whitespace-normalised and split into tokens.
			if (message.Contains("MStatCheck"))
			{
				message = ConvertToSingleLine(message);
				list.Add(message);
			}
			else
			{
				message = RemoveSpace(message);
				list = message.Split(StateSplitSeparator, StringSplitOptions.RemoveEmptyEntries).ToList();
			}
			string text = "";
			string text2 = "";
			foreach (string item in list)
			{
				if (item.Contains("MStatCheck"))
				{
					text = "MStatCheck";
					text2 = ExtractValues(item);
					break;
				}
				// The query echo "AT+X?" gives the header X, and the text after ':' in the reply
				// gives the value. "/?" help lines are ignored.
				if (item.Contains('?') && !item.Contains("/?"))
				{
					text = item.Split(['+', '?'])[1];
				}
				if (item.Contains(':'))
				{
					text2 = item.Split(':', 2)[1];
				}
			}
			GsmParameter gsmParameter = parameters.FirstOrDefault((GsmParameter p) => p.CtrlHeader == text);
			string[] splitValue = text2.Split(',');
			int num = 0;
			switch (text)
			{
			default:
				gsmParameter?.SetValue(text2);
				break;
			case "MODE":
				ValidateAndSetValue<WorkingModeCtrl>(gsmParameter, text2);
				break;
			case "AUTHTYPE":
				ValidateAndSetValue<AuthTypeCeGsmCtrl>(gsmParameter, text2);
				break;
			case "IPTRANSPORT":
				ValidateAndSetValue<IpTransport>(gsmParameter, text2);
				break;
			case "SmsCRC":
				ValidateAndSetValue<SmsCrcValues>(gsmParameter, text2);
				break;
			case "NetMode":
				// An unknown NetMode name gives -1 from IndexOf, and that value is stored as is.
				num = Array.IndexOf(NetMode, text2);
				gsmParameter?.SetValue(num);
				break;
			case "APN":
				ValidateAndSetValue(gsmParameter, splitValue, 3);
				break;
			case "ResClient":
				ValidateAndSetValue(gsmParameter, splitValue, 3);
				break;
			case "FotaHttp":
				ValidateAndSetValue(gsmParameter, splitValue, 2);
				break;
			case "SIMSWITCH":
				ValidateAndSetValueSimSwitch(text2, gsmParameter);
				break;
			case "Rem4":
			case "Rem6":
				ValidateAndSetValue(gsmParameter, splitValue, 4);
				break;
			case "DStat":
			{
				string value3 = GetStatusRegistrationModem(text2.ToString());
				gsmParameter?.SetValue(value3);
				break;
			}
			case "StNet":
			{
				string value2 = GetStatusRegistrationNetwork(text2.ToString());
				gsmParameter?.SetValue(value2);
				break;
			}
			case "MStatCheck":
				ValidateAndSetValue(gsmParameter, splitValue, 4);
				break;
			case "DCell":
				ValidateAndSetValue(gsmParameter, splitValue, 7);
				break;
			case "D47":
				ValidateAndSetValueD47(logger, gsmParameter, splitValue);
				break;
			case "APN4":
			case "APN6":
			case "APN2":
			case "APN3":
			case "APN5":
				ValidateAndSetValueAPN(logger, gsmParameter, splitValue);
				break;
			case "ANTSWITCH":
				ValidateAndSetValue<AntennaSwitchCtrl>(gsmParameter, text2);
				break;
			}
		}

		private static void ValidateAndSetValueSimSwitch(string valueCommand, GsmParameter parametr)
		{
			string[] array = valueCommand.Split(',');
			if (array.Length >= 2)
			{
				string value = array[0];
				// Enum.Parse throws on a name that is not a member. The two SIM switch fields go
				// to value slots 0 and 1.
				int value2 = (int)Enum.Parse(typeof(ModeSimSwitch), value);
				string value3 = array[1];
				int value4 = (int)Enum.Parse(typeof(ValueSimSwitchSimNumber), value3);
				parametr?.SetValue(value2);
				parametr?.SetValue(value4, 1);
			}
		}

		private static void ValidateAndSetValueAPN(ILogger logger, GsmParameter parametr, string[] valueSplit)
		{
			if (valueSplit.Length != 8)
			{
				logger.LogError(string.Format(Resources.Error_Param_NotConfigured, parametr?.CtrlHeader));
				return;
			}
			string value = valueSplit[0];
			string value2 = valueSplit[1];
			string value3 = valueSplit[2];
			string value4 = valueSplit[3];
			string value5 = valueSplit[4];
			string value6 = valueSplit[5];
			string value7 = valueSplit[6];
			string value8 = valueSplit[7];
			// Module field order for APN2–6 is stored as field 4, then 0, 5, 6, 7, 1, 2, 3. This
			// is the inverse of the order used when writing.
			parametr?.SetValue(value5);
			parametr?.SetValue(value, 1);
			parametr?.SetValue(value6, 2);
			parametr?.SetValue(value7, 3);
			parametr?.SetValue(value8, 4);
			parametr?.SetValue(value2, 5);
			parametr?.SetValue(value3, 6);
			parametr?.SetValue(value4, 7);
		}

		private static void ValidateAndSetValueD47(ILogger logger, GsmParameter? gsmParameter, string[] splitValue)
		{
			if (splitValue.Length != 11)
			{
				logger.LogError(string.Format(Resources.Error_Param_NotConfigured, gsmParameter?.CtrlHeader));
				return;
			}
			string value = GetStatusRegistrationModem(splitValue[0]);
			string value2 = splitValue[1];
			string value3 = GetCurrentCircuitSwitchedStatus(splitValue[2]);
			string value4 = GetPacketSwitchedStatus(splitValue[3]);
			// The fifth to eleventh D47 fields arrive wrapped in '<' … '>'. The brackets are
			// trimmed from the first and last of them.
			string text = splitValue[4].TrimStart('<');
			string value5 = splitValue[5];
			string value6 = splitValue[6];
			string value7 = splitValue[7];
			string value8 = splitValue[8];
			string value9 = splitValue[9];
			string text2 = splitValue[10].TrimEnd('>');
			gsmParameter?.SetValue(value);
			gsmParameter?.SetValue(value2, 1);
			gsmParameter?.SetValue(value3, 2);
			gsmParameter?.SetValue(value4, 3);
			gsmParameter?.SetValue(text, 4);
			gsmParameter?.SetValue(value5, 5);
			gsmParameter?.SetValue(value6, 6);
			gsmParameter?.SetValue(value7, 7);
			gsmParameter?.SetValue(value8, 8);
			gsmParameter?.SetValue(value9, 9);
			gsmParameter?.SetValue(text2, 10);
		}

		private static void ValidateAndSetValue<TEnum>(GsmParameter? gsmParameter, string commandValue) where TEnum : struct, Enum
		{
			if (Enum.TryParse<TEnum>(commandValue, out var result))
			{
				gsmParameter?.SetValue(Convert.ToInt32(result));
			}
			else
			{
				gsmParameter?.PingError("Error");
			}
		}

		private static void ValidateAndSetValue(GsmParameter? gsmParameter, string[] splitValue, int validParametersCount)
		{
			if (splitValue.Length == validParametersCount)
			{
				for (int i = 0; i < splitValue.Length; i++)
				{
					gsmParameter?.SetValue(splitValue[i], i);
				}
			}
			else
			{
				gsmParameter?.PingError("Error");
			}
		}

		private static string ExtractValues(string item)
		{
			// All four fields must be present. The firmware pair is joined with ';' so the
			// comma-separated result still has exactly the 4 fields MStatCheck expects.
			Match match = Regex.Match(item, "FW:([^,\\s]+),([^,\\s]+)");
			Match match2 = Regex.Match(item, "HW:([^,\\s]+)");
			Match match3 = Regex.Match(item, "Test:([^,\\s]+)");
			Match match4 = Regex.Match(item, "Date:(\\S+)");
			if (match.Success && match2.Success && match3.Success && match4.Success)
			{
				string text = match.Groups[1].Value + ";" + match.Groups[2].Value;
				string value = match2.Groups[1].Value;
				string value2 = match3.Groups[1].Value;
				string value3 = match4.Groups[1].Value;
				return $"{text},{value},{value2},{value3}";
			}
			return string.Empty;
		}

		private static string ConvertToSingleLine(string input)
		{
			string text = input.Replace("\r\n", " ");
			text = Regex.Replace(text, "\\s+OK\\s+", " ");
			text = Regex.Replace(text, "\\s+OK$", "");
			// Anything after a remaining " OK" is cut. This runs after the regexes have already
			// removed OK tokens bounded by whitespace.
			int num = text.IndexOf(" OK");
			if (num > 0)
			{
				text = text.Substring(0, num);
			}
			text = text.Replace("+MSTATCHECK:", "+MStatCheck:");
			text = Regex.Replace(text, "\\s+", " ");
			return text.Trim();
		}

		/// <summary>
		/// Reads the module's reply to a write. It returns the first token that is not an echo, a
		/// help line or "OK" (an error text). Otherwise it applies the echoed "AT+X=value" to the
		/// model and returns the second token.
		/// </summary>
		public static string GetResultWriteCommand_GSMctrl(GsmModel model, string message)
		{
			message = RemoveSpace(message);
			string[] array = (from part in message.Split(StateSplitSeparator, StringSplitOptions.RemoveEmptyEntries)
				select part.Trim() into part
				where !part.Contains("/?") && !part.Contains("\0")
				select part).ToArray();
			if (array.Length == 0)
			{
				return "No valid message parts";
			}
			string text = array.FirstOrDefault((string x) => !x.Contains('/') && !x.Contains("AT+") && !(x == "OK"));
			if (text != null)
			{
				return text;
			}
			string[] array2 = array[0].Split('=', 2);
			if (array2.Length < 2)
			{
				return $"Invalid command {array2}";
			}
			string[] array3 = array2[0].Split('+', 2);
			// This throws when the echo has no '+'. A reply made of a single token throws at
			// array[1].
			string text2 = array3[1];
			string text3 = array2[1];
			GsmParameter gsmParameter = model.GetParametrs().FirstOrDefault((GsmParameter p) => p.CtrlHeader == text2);
			int num = 0;
			string[] array4 = text3.Split(',');
			switch (text2)
			{
			case "MODE":
				num = (int)Enum.Parse(typeof(WorkingModeCtrl), text3);
				gsmParameter?.SetValue(num);
				break;
			case "AUTHTYPE":
			{
				// The AUTHTYPE echo is "SIMn,type", so the type name is the second field.
				string value3 = text3.Split(',')[1];
				num = (int)Enum.Parse(typeof(AuthTypeCeGsmCtrl), value3);
				gsmParameter?.SetValue(num);
				break;
			}
			case "IPTRANSPORT":
				num = (int)Enum.Parse(typeof(IpTransport), text3);
				gsmParameter?.SetValue(num);
				break;
			case "SmsCRC":
				num = (int)Enum.Parse(typeof(SmsCrcValues), text3);
				gsmParameter?.SetValue(num);
				break;
			case "NetMode":
				num = Array.IndexOf(NetMode, text3);
				gsmParameter?.SetValue(num);
				break;
			case "APN":
			{
				if (array4.Length < 4)
				{
					break;
				}
				// The APN echo starts with the SIM selector, which is skipped here.
				string value7 = array4[1];
				string value8 = array4[2];
				string value9 = array4[3];
				gsmParameter?.SetValue(value7);
				gsmParameter?.SetValue(value8, 1);
				gsmParameter?.SetValue(value9, 2);
				break;
			}
			case "ApnName":
			case "ApnUser":
			case "ApnPass":
				SetParamGsmValues(gsmParameter, array4);
				break;
			case "ResClient":
			{
				if (array4.Length < 3)
				{
					break;
				}
				string value15 = array4[0];
				string value16 = array4[1];
				string value17 = array4[2];
				gsmParameter?.SetValue(value15);
				gsmParameter?.SetValue(value16, 1);
				gsmParameter?.SetValue(value17, 2);
				break;
			}
			case "FotaHttp":
			{
				if (array4.Length < 2)
				{
					break;
				}
				string value13 = array4[0];
				string value14 = array4[1];
				gsmParameter?.SetValue(value13);
				gsmParameter?.SetValue(value14, 1);
				break;
			}
			case "SIMSWITCH":
			{
				string[] array5 = text3.Split(',');
				string value10 = array5[0];
				int value11 = (int)Enum.Parse(typeof(ModeSimSwitch), value10);
				string value12 = array5[1];
				int value18 = (int)Enum.Parse(typeof(ValueSimSwitchSimNumber), value12);
				gsmParameter?.SetValue(value11);
				gsmParameter?.SetValue(value18, 1);
				break;
			}
			case "Rem4":
			case "Rem6":
			{
				if (array4.Length < 4)
				{
					break;
				}
				string value5 = array4[0];
				string value6 = array4[1];
				string value19 = array4[2];
				string value20 = array4[3];
				gsmParameter?.SetValue(value5);
				gsmParameter?.SetValue(value6, 1);
				gsmParameter?.SetValue(value19, 2);
				gsmParameter?.SetValue(value20, 3);
				break;
			}
			case "APN4":
			case "APN6":
			case "APN2":
			case "APN3":
			case "APN5":
			{
				if (array4.Length < 8)
				{
					break;
				}
				string value = array4[0];
				string value2 = array4[1];
				string value3 = array4[2];
				string value4 = array4[3];
				string value5 = array4[4];
				string value6 = array4[5];
				string value7 = array4[6];
				string value8 = array4[7];
				gsmParameter?.SetValue(value5);
				gsmParameter?.SetValue(value, 1);
				gsmParameter?.SetValue(value6, 2);
				gsmParameter?.SetValue(value7, 3);
				gsmParameter?.SetValue(value8, 4);
				gsmParameter?.SetValue(value2, 5);
				gsmParameter?.SetValue(value3, 6);
				gsmParameter?.SetValue(value4, 7);
				break;
			}
			case "reboot":
				return array[1];
			default:
				gsmParameter?.SetValue(text3, 0);
				break;
			}
			return array[1];
			static void SetParamGsmValues(GsmParameter gsmParameter, string[] strings)
			{
				if (strings.Length == 1)
				{
					string value21 = strings[0];
					gsmParameter?.SetValue(value21, 0);
				}
				else if (strings.Length == 2)
				{
					// With two fields the first is the SIM selector, so only the second is stored.
					string value21 = strings[1];
					gsmParameter?.SetValue(value21, 0);
				}
			}
		}

		private static string RemoveSpace(string resp)
		{
			resp = Regex.Replace(resp, "\\s+", " ").Trim();
			return resp;
		}

		private static void SetValuesInGroupResponse(GsmModel model, string ctrlGroupHeader, string[] values)
		{
			GroupGsmRequest groupGsmRequest = model.GroupRequests.FirstOrDefault((GroupGsmRequest x) => x.CtrlHeader == ctrlGroupHeader);
			if (groupGsmRequest == null)
			{
				return;
			}
			// Joins the group's names with the parameters in name order. A name with no matching
			// parameter shifts the indexes, and more values than parameters throws.
			List<GsmParameter> parameters = (from v in groupGsmRequest.ParamNames.Join(model.GetParametrs(), (string p) => p, (GsmParameter v) => v.CtrlHeader, (string p, GsmParameter v) => v)
				select v).ToList();
			for (int i = 0; i < values.Length; i++)
			{
				if (parameters[i].GsmValues.Any())
				{
					parameters[i].SetValue(values[i]);
				}
			}
		}

		public static void SetTextFromSms(GsmModel model, string message)
		{
			if (model.ProtocolName == "ceGSMctrl")
			{
				SetTextFromSms_GSMctrl(model, message);
			}
			else
			{
				SetTextFromSmsLegacy(model, message);
			}
		}

		private static List<string> GetSmsLegacy(GsmModel gsmModel, string password, int smsMaxLenght, bool addCheckSum)
		{
			List<string> list = new List<string>();
			IEnumerable<GsmParameter> source = gsmModel.GetParametrs().Where((GsmParameter x) => x.Send);
			if (source.ToList().Count > 0)
			{
				// If anything is to be sent, the first parameter with header 68 or 34 is forced
				// into the send set, so every legacy write carries it. This throws if the model
				// has neither header.
				List<GsmParameter> list2 = gsmModel.GetParametrs().Where((GsmParameter x) => x.Header == 68 || x.Header == 34).ToList();
				if (!list2[0].Send)
				{
					list2[0].Send = true;
					source = gsmModel.GetParametrs().Where((GsmParameter x) => x.Send);
				}
			}
			string lastSendParam = string.Empty;
			string passwordParam = string.Empty;
			if (source.Any((GsmParameter x) => x.LastSend))
			{
				lastSendParam = source.First((GsmParameter x) => x.LastSend).GetSmsText();
			}
			if (source.Any((GsmParameter x) => x.Header == 42))
			{
				passwordParam = source.First((GsmParameter x) => x.Header == 42).GetSmsText();
			}
			// Parameters are ordered by encoded length before grouping. The password parameter
			// (header 42) and the LastSend parameter are held back so they can go into the final
			// SMS.
			IOrderedEnumerable<GsmParameter> orderedEnumerable = from x in source
				where !x.LastSend && x.Header != 42
				orderby x.GetSmsText().Length
				select x;
			List<string> list3 = new List<string>();
			foreach (GsmParameter item2 in orderedEnumerable)
			{
				list3.Add(item2.GetSmsText());
			}
			// Legacy SMS overhead reserves 22 characters for the frame, or 28 when the checksum is
			// added. For example, smsMaxLenght 160 without checksum leaves 138 hex characters,
			// which is 69 parameter bytes.
			int realMaxLenght = ((!addCheckSum) ? (smsMaxLenght - 22) : (smsMaxLenght - 28));
			List<List<string>> list4 = GroupStrings(list3, realMaxLenght);
			int num = -1;
			if (!string.IsNullOrEmpty(lastSendParam) || !string.IsNullOrEmpty(passwordParam))
			{
				// The size check counts lastSendParam and passwordParam lengths with the group, so
				// the chosen group stays within realMaxLenght after they are appended.
				if (list4.Any((List<string> x) => string.Join("", x).Length + lastSendParam.Length + passwordParam.Length <= realMaxLenght))
				{
					List<string> item = list4.First((List<string> x) => string.Join("", x).Length + lastSendParam.Length + passwordParam.Length <= realMaxLenght);
					if (!string.IsNullOrEmpty(passwordParam))
					{
						item.Add(passwordParam);
					}
					if (!string.IsNullOrEmpty(lastSendParam))
					{
						item.Add(lastSendParam);
					}
					// The group that received the password and LastSend parameters is moved to the
					// end, so the module applies them after every other setting.
					num = list4.IndexOf(item);
					ObservableCollection<List<string>> obj = new ObservableCollection<List<string>>(list4);
					obj.Move(num, list4.Count - 1);
					list4 = obj.ToList();
				}
				else
				{
					// If no group can take them, they go into an extra final SMS. An empty string
					// may be one of the two entries.
					list4.Add(new List<string>
					{
						passwordParam,
						lastSendParam
					});
				}
			}
			foreach (List<string> item3 in list4)
			{
				StringBuilder stringBuilder = new StringBuilder();
				CreateSmsBegining(ref stringBuilder, password);
				stringBuilder.Append(string.Join("", item3));
				stringBuilder.Append("03");
				list.Add(stringBuilder.ToString());
			}
			if (addCheckSum)
			{
				AddCheckSum(list);
			}
			return list;
		}

		public static List<string> GetSms_ceGSMctrl(GsmModel gsmModel, string password, int smsMaxLenght, bool addCheckSum)
		{
			List<string> list = new List<string>();
			ObservableCollection<GsmParameter> parametrs = gsmModel.GetParametrs();
			// SimNumber and CrcOutSms are read from the model, not sent as parameters. A model
			// without either of them throws here.
			int num = Convert.ToInt32(parametrs.FirstOrDefault((GsmParameter x) => x.CtrlHeader == "SimNumber").GsmValues[0].Value);
			bool flag = Convert.ToInt32(parametrs.FirstOrDefault((GsmParameter x) => x.CtrlHeader == "CrcOutSms").GsmValues[0].Value) == 1;
			IEnumerable<GsmParameter> source = gsmModel.GetParametrs().Where((GsmParameter x) => x.Send && x.CtrlHeader != "SimNumber");
			string text = "*$" + password + "$\n";
			string text2 = ((num != 0) ? $"SIM{num}{"\n"}" : "");
			IOrderedEnumerable<GsmParameter> orderedEnumerable = from x in source
				where !x.LastSend
				orderby x.GetSmsCeCtrlText(hasSymbol: false).Length
				select x;
			List<string> list2 = new List<string>();
			foreach (GsmParameter item2 in orderedEnumerable)
			{
				if (item2.CtrlHeader != "CrcOutSms")
				{
					list2.Add(item2.GetSmsCeCtrlText(hasSymbol: false));
				}
			}
			// The ctrl SMS body limit subtracts the "*$password$\n" header, the optional SIM line,
			// and 7 characters reserved for the "|nm\n" part counter.
			int maxLength = smsMaxLenght - text.Length - text2.Length - 7;
			List<List<string>> list3 = GroupStrings(list2, maxLength);
			int num2 = 1;
			int count = list3.Count;
			foreach (List<string> item3 in list3)
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append(text);
				// The part number and the total count are concatenated with no separator. For
				// example, part 1 of 3 becomes "|13"; this is ambiguous once the count reaches 10.
				stringBuilder.Append($"|{num2}{count}{"\n"}");
				if (num != 0)
				{
					stringBuilder.Append(text2);
				}
				stringBuilder.AppendJoin("", item3);
				// Drops the last character of the joined parameters. This assumes each parameter
				// text ends in a single separator, and it fails if the group is empty.
				stringBuilder.Remove(stringBuilder.Length - 1, 1);
				if (flag)
				{
					stringBuilder.Append("\n");
					// The CRC is computed over everything written so far, including the header and
					// the newline just added. It must therefore be calculated after that newline
					// and appended last.
					string value = Crc32Ctrl.CalculateCrc32Hex(stringBuilder.ToString());
					stringBuilder.Append($"CRC={value}");
				}
				list.Add(stringBuilder.ToString());
				num2++;
			}
			return list;
		}

		public static List<string> GetSmsToReadList(GsmModel gsmModel, string password, int smsMaxLenght, bool addCheckSum)
		{
			List<string> list = new List<string>();
			ObservableCollection<GsmParameter> parametrs = gsmModel.GetParametrs();
			int num = Convert.ToInt32(parametrs.FirstOrDefault((GsmParameter x) => x.CtrlHeader == "SimNumber").GsmValues[0].Value);
			bool flag = Convert.ToInt32(parametrs.FirstOrDefault((GsmParameter x) => x.CtrlHeader == "CrcOutSms").GsmValues[0].Value) == 1;
			IEnumerable<GsmParameter> source = gsmModel.GetParametrs().Where((GsmParameter x) => x.Send && x.CtrlHeader != "SimNumber");
			string text = "*$" + password + "$\n";
			string text2 = ((num != 0) ? $"SIM{num}{"\n"}" : "");
			IOrderedEnumerable<GsmParameter> orderedEnumerable = from x in source
				where !x.LastSend
				orderby x.GetSmsCeCtrlText(hasSymbol: false).Length
				select x;
			List<string> list2 = new List<string>();
			foreach (GsmParameter item2 in orderedEnumerable)
			{
				list2.Add(item2.GetTcpCeCtrlText(hasSymbol: false));
			}
			int maxLength = smsMaxLenght - text.Length - text2.Length - 7;
			List<List<string>> list3 = GroupStrings(list2, maxLength);
			int num2 = 1;
			int count = list3.Count;
			foreach (List<string> item3 in list3)
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append(text);
				stringBuilder.Append($"|{num2}{count}{"\n"}");
				if (num != 0)
				{
					stringBuilder.Append(text2);
				}
				stringBuilder.AppendJoin("", item3);
				stringBuilder.Remove(stringBuilder.Length - 1, 1);
				if (flag)
				{
					stringBuilder.Append("\n");
					string value = Crc32Ctrl.CalculateCrc32Hex(stringBuilder.ToString());
					stringBuilder.Append($"CRC={value}");
				}
				list.Add(stringBuilder.ToString());
				num2++;
			}
			return list;
		}

		public static List<string> GetMessageList_ReadTcp_ceGSMctrl(GsmModel gsmModel, string password, int smsMaxLenght, GsmParameter[] gsmParameters)
		{
			List<string> list = new List<string>();
			ObservableCollection<GsmParameter> parametrs = gsmModel.GetParametrs();
			int num = Convert.ToInt32(parametrs.FirstOrDefault((GsmParameter x) => x.CtrlHeader == "SimNumber").GsmValues[0].Value);
			bool flag = Convert.ToInt32(parametrs.FirstOrDefault((GsmParameter x) => x.CtrlHeader == "CrcOutSms").GsmValues[0].Value) == 1;
			GsmParameter[] array = gsmParameters;
			// A request containing only the SIM-number parameter produces no messages, because
			// that value is never transmitted.
			if (array.Length == 1 && array.First().Symbol == "ceGSMCtrl_SIM_NUMBER")
			{
				return list;
			}
			string text = "*$" + password + "$\n";
			string text2 = ((num != 0) ? $"SIM{num}{"\n"}" : "");
			IOrderedEnumerable<GsmParameter> orderedEnumerable = from x in array
				where !x.LastSend
				orderby x.GetTcpCeCtrlText(hasSymbol: false).Length
				select x;
			List<string> list2 = new List<string>();
			foreach (GsmParameter item2 in orderedEnumerable)
			{
				if (item2.CtrlHeader != "CrcOutSms")
				{
					list2.Add(item2.GetTcpCeCtrlText(hasSymbol: false));
				}
			}
			int maxLength = smsMaxLenght - text.Length - text2.Length - 7;
			List<List<string>> list3 = GroupStrings(list2, maxLength);
			int num2 = 1;
			int count = list3.Count;
			foreach (List<string> item3 in list3)
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append(text);
				stringBuilder.Append($"|{num2}{count}{"\n"}");
				if (num != 0)
				{
					stringBuilder.Append(text2);
				}
				stringBuilder.AppendJoin("", item3);
				stringBuilder.Remove(stringBuilder.Length - 1, 1);
				if (flag)
				{
					stringBuilder.Append("\n");
					string value = Crc32Ctrl.CalculateCrc32Hex(stringBuilder.ToString());
					stringBuilder.Append($"CRC={value}");
				}
				list.Add(stringBuilder.ToString());
				num2++;
			}
			return list;
		}

		public static List<string> GetSmsList(GsmModel gsmModel, string password, int smsMaxLenght, bool addCheckSum, int simNumber = 1)
		{
			return (gsmModel.ProtocolName == "ceGSMctrl") ? GetSms_ceGSMctrl(gsmModel, password, smsMaxLenght, addCheckSum) : GetSmsLegacy(gsmModel, password, smsMaxLenght, addCheckSum);
		}

		/// <summary>
		/// Builds the same legacy SMS as GetSmsLegacy, but without forcing header 68/34 into the
		/// set. It returns ASCII bytes, each optionally wrapped by McpUtils.
		/// </summary>
		public static List<byte[]> GetSmsListInBytes(GsmModel gsmModel, string password, int smsMaxLenght, bool addCheckSum, bool addMcp)
		{
			List<string> list = new List<string>();
			IEnumerable<GsmParameter> source = gsmModel.GetParametrs().Where((GsmParameter x) => x.Send);
			string lastSendParam = string.Empty;
			string passwordParam = string.Empty;
			if (source.Any((GsmParameter x) => x.LastSend))
			{
				lastSendParam = source.First((GsmParameter x) => x.LastSend).GetSmsText();
			}
			if (source.Any((GsmParameter x) => x.Header == 42))
			{
				passwordParam = source.First((GsmParameter x) => x.Header == 42).GetSmsText();
			}
			IOrderedEnumerable<GsmParameter> orderedEnumerable = from x in source
				where !x.LastSend && x.Header != 42
				orderby x.GetSmsText().Length
				select x;
			List<string> list2 = new List<string>();
			foreach (GsmParameter item2 in orderedEnumerable)
			{
				list2.Add(item2.GetSmsText());
			}
			int realMaxLenght = ((!addCheckSum) ? (smsMaxLenght - 22) : (smsMaxLenght - 28));
			List<List<string>> list3 = GroupStrings(list2, realMaxLenght);
			int num = -1;
			if (!string.IsNullOrEmpty(lastSendParam) || !string.IsNullOrEmpty(passwordParam))
			{
				if (list3.Any((List<string> x) => string.Join("", x).Length + lastSendParam.Length + passwordParam.Length <= realMaxLenght))
				{
					List<string> item = list3.First((List<string> x) => string.Join("", x).Length + lastSendParam.Length + passwordParam.Length <= realMaxLenght);
					if (!string.IsNullOrEmpty(passwordParam))
					{
						item.Add(passwordParam);
					}
					if (!string.IsNullOrEmpty(lastSendParam))
					{
						item.Add(lastSendParam);
					}
					num = list3.IndexOf(item);
					ObservableCollection<List<string>> obj = new ObservableCollection<List<string>>(list3);
					obj.Move(num, list3.Count - 1);
					list3 = obj.ToList();
				}
				else
				{
					list3.Add(new List<string>
					{
						passwordParam,
						lastSendParam
					});
				}
			}
			foreach (List<string> item3 in list3)
			{
				StringBuilder stringBuilder = new StringBuilder();
				CreateSmsBegining(ref stringBuilder, password);
				stringBuilder.Append(string.Join("", item3));
				stringBuilder.Append("03");
				list.Add(stringBuilder.ToString());
			}
			if (addCheckSum)
			{
				AddCheckSum(list);
			}
			List<byte[]> list4 = new List<byte[]>();
			foreach (string item4 in list)
			{
				list4.Add(Encoding.ASCII.GetBytes(item4));
			}
			if (addMcp)
			{
				List<byte[]> list5 = new List<byte[]>();
				{
					foreach (byte[] item5 in list4)
					{
						list5.Add(McpUtils.MCP_for_NB(item5));
					}
					return list5;
				}
			}
			return list4;
		}

		public static List<string> GetCommandText(string password, CommandType[] commands)
		{
			List<string> list = new List<string>();
			foreach (CommandType commandType in commands)
			{
				switch (commandType)
				{
				case CommandType.RequestState:
					list.Add(GainTextForRequestStatus(password));
					continue;
				case CommandType.ReadSettings:
					list.Add(GainTextForReadSetting(password));
					continue;
				case CommandType.RequestMcval:
					list.Add(GainTextForRequestMCVAL(password));
					continue;
				case CommandType.RequestImei:
					list.Add(GainTextForImei(password));
					continue;
				case CommandType.RequestIP:
					list.Add(GainTextForIp(password));
					continue;
				case CommandType.RequestIPv6:
					list.Add(GainTextForIpv6(password));
					continue;
				case CommandType.RequestICCID:
					list.Add(GainTextForICCID(password));
					continue;
				case CommandType.ChangeAntennaToInner:
					list.Add(GainTextForAntennaChangeIn(password));
					continue;
				case CommandType.ChangeAntennaToOuter:
					list.Add(GainTextForAntennaChangeOut(password));
					continue;
				case CommandType.RequestImeiAT:
					break;
				default:
					continue;
				}
				// RequestImeiAT adds three AT lines in place of a single SMS. Every other command
				// continues before reaching this line.
				list.AddRange(GainTextForImeiAT());
			}
			return list;
		}

		public static List<string> GetCommandTextCtrl(GsmModel gsmModel, GsmParameter[] gsmParameters)
		{
			List<string> list = new List<string>();
			foreach (GsmParameter gsmParameter in gsmParameters)
			{
				if (!(gsmParameter.CtrlHeader == "SimNumber") && !(gsmParameter.CtrlHeader == "CrcOutSms"))
				{
					list.Add("AT+" + gsmParameter.CtrlHeader + "?");
				}
			}
			// "ATO" is appended after the read queries even when no query was added.
			list.Add("ATO");
			return list;
		}

		public static List<string> GetCommandTextCtrlForWrite(GsmModel gsmModel, GsmParameter[] gsmParameters)
		{
			List<string> list = new List<string>();
			foreach (GsmParameter item in gsmParameters.Where((GsmParameter x) => x.Send).Where((GsmParameter x) => x.ParType == "ReadWrite" || x.ParType == "Write").ToList())
			{
				if (!(item.CtrlHeader == "SimNumber") && !(item.CtrlHeader == "CrcOutSms"))
				{
					string parseValueCommandCtrlForWrite = GetParseValueCommandCtrlForWrite(gsmModel, item);
					list.Add("AT+" + item.CtrlHeader + "=" + parseValueCommandCtrlForWrite);
				}
			}
			if (list.Count == 0)
			{
				return list;
			}
			// A reboot command follows the writes only when at least one write was produced, so
			// the settings take effect.
			list.Add("AT+reboot=1");
			return list;
		}

		public static string GetParseValueCommandCtrlForWrite(GsmModel gsmModel, GsmParameter parameter)
		{
			string ctrlHeader = parameter.CtrlHeader;
			// SIM2 is used only when SimNumber is exactly 2. Any other value selects SIM1.
			int num = Convert.ToInt32(gsmModel.GetParametrs().Where((GsmParameter x) => x.CtrlHeader == "SimNumber").ToList()[0].GsmValues[0].Value);
			string text = string.Empty;
			text = ((num == 2) ? "SIM2" : "SIM1");
			uint value = 0u;
			switch (ctrlHeader)
			{
			default:
				return parameter.GsmValues[0].Value.ToString();
			case "MODE":
				value = Convert.ToUInt32(parameter.GsmValues[0].Value);
				return ((WorkingModeCtrl)value).ToString();
			case "AUTHTYPE":
			{
				value = Convert.ToUInt32(parameter.GsmValues[0].Value);
				string value4 = ((AuthTypeCeGsmCtrl)value).ToString();
				return text + "," + value4;
			}
			case "IPTRANSPORT":
				value = Convert.ToUInt32(parameter.GsmValues[0].Value);
				return ((IpTransport)value).ToString();
			case "NetMode":
				value = Convert.ToUInt32(parameter.GsmValues[0].Value);
				// NetMode is indexed with the stored value, so a value outside 0–2 throws.
				return NetMode[value];
			case "APN":
			{
				string value5 = parameter.GsmValues[0].Value.ToString();
				string value6 = parameter.GsmValues[1].Value.ToString();
				string value7 = parameter.GsmValues[2].Value.ToString();
				return $"{text},{value5},{value6},{value7}";
			}
			case "ApnName":
			case "ApnUser":
			case "ApnPass":
				return $"{text},{parameter.GsmValues[0].Value}";
			case "ResClient":
			{
				string value8 = parameter.GsmValues[0].Value.ToString();
				string value9 = parameter.GsmValues[1].Value.ToString();
				string value10 = parameter.GsmValues[2].Value.ToString();
				return $"{value8},{value9},{value10}";
			}
			case "FotaHttp":
			{
				string value2 = parameter.GsmValues[0].Value.ToString();
				string value3 = parameter.GsmValues[1].Value.ToString();
				return value2 + "," + value3;
			}
			case "SIMSWITCH":
			{
				string value11 = ((ModeSimSwitch)Convert.ToUInt32(parameter.GsmValues[0].Value)).ToString();
				string value12 = ((ValueSimSwitchSimNumber)Convert.ToUInt32(parameter.GsmValues[1].Value)).ToString();
				return value11 + "," + value12;
			}
			case "Rem4":
			case "Rem6":
			{
				string value13 = parameter.GsmValues[0].Value.ToString();
				string value14 = parameter.GsmValues[1].Value.ToString();
				string value15 = parameter.GsmValues[2].Value.ToString();
				string value16 = parameter.GsmValues[3].Value.ToString();
				return $"{value13},{value14},{value15},{value16}";
			}
			case "APN4":
			case "APN6":
			case "APN2":
			case "APN3":
			case "APN5":
			{
				// The APN2–6 write order is values 1,5,6,7,0,2,3,4. The readers map incoming
				// fields back with the inverse order, so the two must be changed together.
				string value17 = Convert.ToUInt32(parameter.GsmValues[1].Value).ToString();
				string value18 = parameter.GsmValues[5].Value.ToString();
				string value19 = parameter.GsmValues[6].Value.ToString();
				string value20 = parameter.GsmValues[7].Value.ToString();
				string value21 = Convert.ToUInt32(parameter.GsmValues[0].Value).ToString();
				string value22 = parameter.GsmValues[2].Value.ToString();
				string value23 = parameter.GsmValues[3].Value.ToString();
				string value24 = parameter.GsmValues[4].Value.ToString();
				return $"{value17},{value18},{value19},{value20},{value21},{value22},{value23},{value24}";
			}
			}
		}

		/// <summary>
		/// Appends a 16-bit checksum and "04" to each legacy SMS. The checksum covers the bytes
		/// between the first "02" and the last "03".
		/// </summary>
		private static void AddCheckSum(List<string> list)
		{
			List<string> list2 = new List<string>();
			foreach (string item2 in list)
			{
				// Like the parser, this is a text search. A "02" appearing inside the password hex
				// would move the start of the checksummed region.
				int startIndex = item2.IndexOf("02") + 2;
				int num = item2.LastIndexOf("03");
				list2.Add(item2.Substring(startIndex, num - startIndex));
			}
			List<ushort> list3 = new List<ushort>();
			foreach (string item3 in list2)
			{
				// The sum starts at 8000 decimal and wraps modulo 65536. For example, the body
				// bytes 2F 05 FF FF 17 sum to 8000+47+5+255+255+23 = 8585, which is 0x2189, giving
				// the trailer "218904".
				ushort num2 = 8000;
				List<byte> array = HexStringToBytes(item3);
				foreach (byte b in array)
				{
					num2 += b;
				}
				list3.Add(num2);
			}
			for (int j = 0; j < list.Count; j++)
			{
				string text = list[j];
				string text2 = text + list3[j].ToString("X4") + "04";
				list[j] = text2;
			}
		}

		/// <summary>
		/// Packs strings greedily into groups whose total length is at most maxLength, keeping the
		/// input order. An exact duplicate string is added only once across all groups. Null input,
		/// an empty list or a non-positive maxLength gives an empty result.
		/// </summary>
		public static List<List<string>> GroupStrings(List<string> strings, int maxLength)
		{
			if (strings == null || strings.Count == 0 || maxLength <= 0)
			{
				return new List<List<string>>();
			}
			List<List<string>> list = new List<List<string>>();
			List<string> list2 = new List<string>();
			HashSet<string> hashSet = new HashSet<string>();
			foreach (string @string in strings)
			{
				if (!hashSet.Contains(@string))
				{
					if (list2.Sum((string s) => s.Length) + @string.Length <= maxLength)
					{
						list2.Add(@string);
						hashSet.Add(@string);
						continue;
					}
					// A single string longer than maxLength can never fit, so it throws instead of
					// producing an oversized message.
					if (list2.Count <= 0 || @string.Length > maxLength)
					{
						throw new Exception("Параметр превышает допустимую длину СМС");
					}
					list.Add(list2);
					// The string that did not fit starts the next group, so no group is left
					// empty.
					list2 = new List<string> { @string };
					hashSet.Add(@string);
				}
			}
			if (list2.Count > 0)
			{
				list.Add(list2);
			}
			return list;
		}

		public static byte[] StringToByteArray(string hex)
		{
			return Encoding.ASCII.GetBytes(hex);
		}

		/// <summary>
		/// Turns a legacy hex reply into raw bytes. It cuts at the first NUL (keeping that one
		/// character), splits on the "1703"/"170300" end-of-parameter/end-of-message markers, drops
		/// a chunk containing 'M' and the first chunk ending in "04" (the checksum trailer), strips
		/// each chunk's "01…02" password header, and puts "1703" back on each chunk.
		/// </summary>
		private static List<byte> HexStringToBytes(string hex)
		{
			int num = hex.IndexOf('\0');
			if (num > 0)
			{
				hex = hex.Substring(0, num + 1);
			}
			// The longer separator "170300" is listed first so that a parameter end followed by
			// ETX and a NUL pair is consumed in one piece.
			string[] array = hex.Split(new string[2] { "170300", "1703" }, StringSplitOptions.RemoveEmptyEntries);
			string text = array.FirstOrDefault((string x) => x.Contains('M'));
			array.FirstOrDefault((string x) => x.EndsWith("04"));
			if (!string.IsNullOrEmpty(text))
			{
				List<string> list = array.ToList();
				list.Remove(text);
				array = list.ToArray();
			}
			if (array.ToList().FindIndex((string x) => x.EndsWith("04")) != -1)
			{
				List<string> list2 = array.ToList();
				list2.RemoveAt(array.ToList().FindIndex((string x) => x.EndsWith("04")));
				array = list2.ToArray();
			}
			// With two or more chunks whose last one is not a checksum tail, every chunk is
			// treated as a separate SMS and their bodies are concatenated. Otherwise only the
			// first chunk is used.
			if (array.Length >= 2 && !array[^1].EndsWith("04"))
			{
				for (int i = 0; i < array.Length; i++)
				{
					// IndexOf("02") is a text search, so a "02" formed across a byte boundary
					// inside the password hex would cut the chunk at the wrong place.
					array[i] = array[i].Remove(0, array[i].IndexOf("02") + 2);
					array[i] += "1703";
				}
				hex = string.Empty;
				string[] array2 = array;
				foreach (string text2 in array2)
				{
					hex += text2;
				}
			}
			else
			{
				array[0] = array[0].Remove(0, array[0].IndexOf("02") + 2);
				array[0] += "1703";
				hex = string.Empty;
				hex = array[0];
			}
			// Anything from the first 'M' onward is dropped before the hex pairs are converted.
			// Convert.ToByte would throw on a non-hex character.
			int num2 = hex.IndexOf('M');
			if (num2 != -1)
			{
				hex = hex.Remove(num2);
			}
			List<byte> list3 = new List<byte>(hex.Length / 2);
			// An odd trailing hex digit is ignored because the loop runs over Length / 2 pairs.
			for (int k = 0; k < hex.Length / 2; k++)
			{
				list3.Add(Convert.ToByte(hex.Substring(k * 2, 2), 16));
			}
			return list3;
		}

		private static void CreateSmsBegining(ref StringBuilder sb, string Password)
		{
			sb.Append("01");
			AddToStringBuilderModulPass(ref sb, Password);
			sb.Append("02");
		}

		/// <summary>
		/// A password shorter than 8 characters is hex-encoded, NUL-terminated and padded with FF
		/// up to 16 hex characters. For example, "abc" gives 61626300FFFFFFFF. Longer passwords are
		/// sent as plain hex with no terminator or padding.
		/// </summary>
		private static void AddToStringBuilderModulPass(ref StringBuilder sb, string Password)
		{
			string text = string.Empty;
			if (Password.Length < 8)
			{
				foreach (char c in Password)
				{
					// Convert.ToByte(char) throws on characters above U+00FF, so only single-byte
					// password characters are accepted.
					text += Convert.ToByte(c).ToString("X2");
				}
				text += "00";
				if (text.Length < 16)
				{
					while (text.Length < 16)
					{
						text += "FF";
					}
				}
				sb.Append(text);
			}
			else
			{
				foreach (char c2 in Password)
				{
					sb.Append(Convert.ToByte(c2).ToString("X2"));
				}
			}
		}

		public static string GainTextForReadSetting(string password)
		{
			StringBuilder stringBuilder = new StringBuilder();
			CreateSmsBegining(ref stringBuilder, password);
			stringBuilder.Append("2F");
			stringBuilder.Append("05");
			stringBuilder.Append("FFFF");
			stringBuilder.Append("17");
			stringBuilder.Append("03");
			return stringBuilder.ToString();
		}

		public static string GainTextForRequestStatus(string password)
		{
			StringBuilder stringBuilder = new StringBuilder();
			CreateSmsBegining(ref stringBuilder, password);
			stringBuilder.Append("2F");
			stringBuilder.Append("01");
			stringBuilder.Append("FFFF");
			stringBuilder.Append("17");
			stringBuilder.Append("03");
			return stringBuilder.ToString();
		}

		public static string GainTextForRequestMCVAL(string password)
		{
			StringBuilder stringBuilder = new StringBuilder();
			CreateSmsBegining(ref stringBuilder, password);
			stringBuilder.Append("2F");
			stringBuilder.Append("0B");
			stringBuilder.Append("FFFF");
			stringBuilder.Append("17");
			stringBuilder.Append("03");
			return stringBuilder.ToString();
		}

		public static string GainTextForImei(string password)
		{
			StringBuilder stringBuilder = new StringBuilder();
			CreateSmsBegining(ref stringBuilder, password);
			stringBuilder.Append("2F");
			stringBuilder.Append("09");
			stringBuilder.Append("FFFF");
			stringBuilder.Append("17");
			stringBuilder.Append("03");
			return stringBuilder.ToString();
		}

		public static List<string> GainTextForImeiAT()
		{
			return ["AT+ZGDC=10\r\n", "AT+GSN\r\n", "AT+ZGDC=0\r\n"];
		}

		public static string GainTextForIp(string password)
		{
			StringBuilder stringBuilder = new StringBuilder();
			CreateSmsBegining(ref stringBuilder, password);
			stringBuilder.Append("2F");
			stringBuilder.Append("0A");
			stringBuilder.Append("FFFF");
			stringBuilder.Append("17");
			stringBuilder.Append("03");
			return stringBuilder.ToString();
		}

		public static string GainTextForIpv6(string password)
		{
			StringBuilder stringBuilder = new StringBuilder();
			CreateSmsBegining(ref stringBuilder, password);
			stringBuilder.Append("2F");
			stringBuilder.Append("0C");
			stringBuilder.Append("FFFF");
			stringBuilder.Append("17");
			stringBuilder.Append("03");
			return stringBuilder.ToString();
		}

		public static string GainTextForICCID(string password)
		{
			StringBuilder stringBuilder = new StringBuilder();
			CreateSmsBegining(ref stringBuilder, password);
			stringBuilder.Append("2F");
			stringBuilder.Append("06");
			stringBuilder.Append("FFFF");
			stringBuilder.Append("17");
			stringBuilder.Append("03");
			return stringBuilder.ToString();
		}

		public static string GainTextForAntennaChangeIn(string password)
		{
			StringBuilder stringBuilder = new StringBuilder();
			CreateSmsBegining(ref stringBuilder, password);
			stringBuilder.Append("2F");
			stringBuilder.Append("0D");
			// The antenna command carries 0001 for the inner antenna and 0002 for the outer one,
			// in place of the FFFF empty value.
			stringBuilder.Append("0001");
			stringBuilder.Append("17");
			stringBuilder.Append("03");
			return stringBuilder.ToString();
		}

		public static string GainTextForAntennaChangeOut(string password)
		{
			StringBuilder stringBuilder = new StringBuilder();
			CreateSmsBegining(ref stringBuilder, password);
			stringBuilder.Append("2F");
			stringBuilder.Append("0D");
			stringBuilder.Append("0002");
			stringBuilder.Append("17");
			stringBuilder.Append("03");
			return stringBuilder.ToString();
		}

		private static string GetStatusRegistrationModem(string value)
		{
			return value switch
			{
				"0" => Resources.StatusModem_NotRegistered, 
				"1" => Resources.StatusModem_RegisteredHomeNetwork, 
				"2" => Resources.StatusModem_NotRegisteredYet, 
				"3" => Resources.StatusModem_RegistrationDenied, 
				"4" => Resources.StatusModem_Unknown, 
				"5" => Resources.StatusModem_RegisteredRoaming, 
				_ => value, 
			};
		}

		private static string GetCurrentCircuitSwitchedStatus(string value)
		{
			return value switch
			{
				"0" => Resources.SwitchedStatus_Inactive, 
				"1" => Resources.SwitchedStatus_IncomingCall, 
				"2" => Resources.SwitchedStatus_Active, 
				_ => value, 
			};
		}

		public static string GetStatusRegistrationNetwork(string value)
		{
			return value switch
			{
				"RegNo" => Resources.StatusModem_NotRegistered, 
				"RegOk" => Resources.StatusModem_Registered, 
				"NetSearh" => Resources.StatusModem_NetSearch, 
				"RegDecl" => Resources.StatusModem_RegistrationDenied, 
				"RegErr" => Resources.StatusModem_UnknownError, 
				"RegRoam" => Resources.StatusModem_RegisteredRoaming, 
				"RegNoSim" => Resources.StatusModem_NoSim, 
				_ => value, 
			};
		}

		private static string GetPacketSwitchedStatus(string value)
		{
			return value switch
			{
				"0" => Resources.SwitchedStatus_Inactive, 
				"1" => "GPRS", 
				"2" => "EDGE", 
				"3" => "UMTS", 
				"4" => "HSDPA", 
				"5" => "LTE", 
				"6" => "CDMA", 
				"7" => "LTE Cat NB2", 
				_ => value, 
			};
		}
	}
}
