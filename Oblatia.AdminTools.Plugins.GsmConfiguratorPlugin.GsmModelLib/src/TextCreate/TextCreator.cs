/*
 * Converts between GsmModel parameter values and the texts exchanged with a GSM module in two
 * formats: a legacy frame written as hexadecimal text, and the line-based ceGSMctrl format of
 * AT-style commands and Header=value lines. Incoming SMS and module replies are parsed by
 * SetTextFromSms, SetTextFromModule_GSMctrl and GetResultWriteCommand_GSMctrl. These find the
 * GsmParameter by its Header byte or its CtrlHeader and write into its GsmValues. Outgoing texts
 * come from the GetSms*, GetCommandText* and GainTextFor* methods, which pack parameter texts into
 * size-limited messages with GroupStrings and frame them with a password head, part markers,
 * checksums or CRC lines. Every method is static, and results are read from or written into the
 * GsmModel passed in.
 */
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
		/// <summary>
		/// Both callers run RemoveSpace first, which has already collapsed every whitespace run to
		/// one space, so there only the space entry can still match; RemoveEmptyEntries drops the
		/// empty pieces.
		/// </summary>
		private static string[] StateSplitSeparator = ["\r\n", "\n\n", "\n\r", "\r\r", " "];

		/// <summary>
		/// The legacy frame is hex text: 01, the password bytes, 02, the parameter bytes, 03, and
		/// with a checksum four more hex digits and 04. These string codes are the two-digit hex
		/// forms of STH, ETH, ETX and EOP below (hex 17 is 23).
		/// </summary>
		private const string BEGINNING_SMS = "01";

		private const string END_PASSWORD = "02";

		/// <summary>
		/// Ends each parameter and each request command; when a legacy reader meets an unknown
		/// header it skips to the byte after the next 17.
		/// </summary>
		private const string END_PARAMETER = "17";

		private const string END_STRING = "00";

		private const string BOOL_TRUE = "01";

		private const string BOOL_FALSE = "FF";

		private const string END_SMS = "03";

		/// <summary>
		/// A request frame carries 2F, one of the codes below, a two-byte value (FFFF when the
		/// request has none), then 17 and 03; see GainTextForReadSetting for a full example.
		/// </summary>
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

		/// <summary>
		/// The legacy readers match these byte values in the decoded list; ETX and EOP mark the end
		/// of the frame and of each parameter.
		/// </summary>
		private const byte STH = 1;

		private const byte ETH = 2;

		private const byte ETX = 3;

		private const byte EOP = 23;

		/// <summary>
		/// AT+ and ? wrap a CtrlHeader to form a read query such as AT+MODE?, whose reply
		/// SetTextFromModule_GSMctrl parses.
		/// </summary>
		private const string START_COMMAND_AT = "AT+";

		private const string END_COMMAND_AT = "?";

		/// <summary>
		/// Ends the part marker line and the SIM line of a ceGSMctrl message.
		/// </summary>
		private const string STRING_SEPARATOR = "\n";

		/// <summary>
		/// In these enums the member order gives the integer stored in a GsmValue, and the member
		/// name is the word exchanged with the module: Force is 0 and Prior is 1. Renaming or
		/// reordering members changes what is sent and what is parsed.
		/// </summary>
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

		/// <summary>
		/// Names are parsed with case-sensitive Enum.Parse and Enum.TryParse, so server maps to 1
		/// but Server matches nothing.
		/// </summary>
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

		/// <summary>
		/// Used as an index table. A NetMode reply is looked up with Array.IndexOf, so GSM stores 1
		/// and an unknown word stores -1; on write, the stored code indexes this array again.
		/// </summary>
		public static string[] NetMode = ["AUTO", "GSM", "NB"];

		/// <summary>
		/// Decodes a legacy SMS into the model. HexStringToBytes leaves the parameter section as
		/// bytes, in which each parameter is a header byte, its value bytes and 17. The loop
		/// matches the first byte against GsmParameter.Header and passes the rest to that
		/// parameter's SetValue(ref bytes), so all parameters read from one shared list in order.
		/// </summary>
		public static void SetTextFromSmsLegacy(GsmModel model, string message)
		{
			ObservableCollection<GsmParameter> parametrs = model.GetParametrs();
			List<byte> bytes = HexStringToBytes(message);
			// HexStringToBytes ends its output with 17 03, so the last ETX is normally that
			// terminator and everything from it on is dropped. Example:
			// 0131323300FFFFFFFF023D011703 decodes to 3D 01 17 03 and becomes 3D 01 17. With no 03
			// byte at all, LastIndexOf gives -1 and RemoveRange throws.
			int etxIndex = bytes.LastIndexOf(ETX);
			bytes.RemoveRange(etxIndex, bytes.Count - etxIndex);
			// Every pass removes at least one byte (the header, a stray ETX, or the skipped run),
			// so the loop ends; what the value bytes become depends on what SetValue takes from
			// the shared list.
			while (bytes.Count > 0)
			{
				GsmParameter gsmParameter = parametrs.FirstOrDefault((GsmParameter p) => p.Header == bytes[0]);
				if (gsmParameter == null)
				{
					// When several chunks are joined, each ends with 17 03, so the 03 after a
					// parameter's 17 comes up here as a header and is skipped.
					if (bytes[0] == ETX)
					{
						bytes.RemoveAt(0);
						continue;
					}
					Console.WriteLine($"Не нашелся параметр: {bytes[0]:X2}");
					// Everything up to and including the next byte 23 is removed, or the rest of
					// the list when there is none.
					int eopIndex = bytes.IndexOf(EOP);
					if (eopIndex >= 0)
					{
						bytes.RemoveRange(0, eopIndex + 1);
					}
					else
					{
						bytes.Clear();
					}
					continue;
				}
				// The header byte is removed before the adjustments below, so from here on
				// bytes[0] is the first value byte.
				bytes.RemoveAt(0);
				// For header 97 a first value byte of 0 becomes 255, and for header 61 a 255
				// becomes 0; the list length does not change in either case.
				if (gsmParameter.Header == 97 && bytes[0] == 0)
				{
					bytes.RemoveAt(0);
					bytes.Insert(0, byte.MaxValue);
				}
				if (gsmParameter.Header == 61 && bytes[0] == 255)
				{
					bytes[0] = 0;
				}
				// For header 68 on a GSM 2G + 4G model whose firmware range passes the ModuleVers
				// check, a one- or two-byte value is reshaped to two bytes before SetValue. A
				// single byte gets a 0 in front (05 17 becomes 00 05 17), and two bytes that make
				// up the whole rest of the list are swapped (05 01 17 becomes 01 05 17).
				if (gsmParameter.Header == 68 && ModuleVers.CheckOnEntry(ModuleVers.CreateRandomVersFromDiap("2.20", "0.0"), new ModuleVers(model.FrimwareVersionFrom), new ModuleVers(model.FrimwareVersionBefore)) && model.ModulName == "GSM 2G + 4G" && (bytes[1] == EOP || (bytes[2] == EOP && bytes.Count == 3)))
				{
					if (bytes.Count >= 3)
					{
						if (bytes[2] != EOP)
						{
							bytes.Insert(0, 0);
						}
						else
						{
							bytes.Reverse(0, 2);
						}
					}
					else
					{
						bytes.Insert(0, 0);
					}
				}
				gsmParameter.SetValue(ref bytes);
			}
		}

		/// <summary>
		/// Walks the same byte list as the legacy reader but stores no decoded values. Every value
		/// of each parameter named in the message is set to int.MinValue, and CutSms takes that
		/// parameter's bytes off the list. Unlike SetTextFromSmsLegacy, the header byte is still in
		/// the list when CutSms is called.
		/// </summary>
		public static void SetTextFromSmsFalse(GsmModel model, string message)
		{
			ObservableCollection<GsmParameter> parametrs = model.GetParametrs();
			List<byte> bytes = HexStringToBytes(message);
			int etxIndex = bytes.LastIndexOf(ETX);
			bytes.RemoveRange(etxIndex, bytes.Count - etxIndex);
			while (bytes.Count > 0)
			{
				GsmParameter gsmParameter = parametrs.FirstOrDefault((GsmParameter p) => p.Header == bytes[0]);
				if (gsmParameter != null)
				{
					gsmParameter.GsmValues.ForEach(delegate(IGsmValue x)
					{
						x.Value = int.MinValue;
					});
					gsmParameter.CutSms(ref bytes);
					continue;
				}
				if (bytes[0] == ETX)
				{
					bytes.RemoveAt(0);
					continue;
				}
				Console.WriteLine($"Не нашелся параметр: {bytes[0]:X2}");
				// As in the legacy reader, an unknown header skips through the next 17, or the
				// rest of the list when there is none.
				int eopIndex = bytes.IndexOf(EOP);
				if (eopIndex >= 0)
				{
					bytes.RemoveRange(0, eopIndex + 1);
				}
				else
				{
					bytes.Clear();
				}
			}
		}

		/// <summary>
		/// Reads a ceGSMctrl SMS of CRLF-separated Header=value lines. A line is split on each '='
		/// with no backslash before it and is kept only when that gives exactly two fields:
		/// APN=SIM1,inet,u,p is kept, while a=b=c and lines with no '=' are dropped. The value is
		/// split the same way on unescaped commas, and the backslashes stay in the text.
		/// </summary>
		public static void SetTextFromSms_GSMctrl(GsmModel model, string message)
		{
			ObservableCollection<GsmParameter> parameters = model.GetParametrs();
			var list = (from l in message.Split("\r\n", StringSplitOptions.None)
				select Regex.Split(l, "(?<!\\\\)=") into fields
				where fields.Length == 2
				select new { Header = fields[0], Value = fields[1] }).ToList();
			foreach (var messageParam in list)
			{
				GsmParameter gsmParameter = parameters.FirstOrDefault((GsmParameter p) => p.CtrlHeader == messageParam.Header);
				string[] values = Regex.Split(messageParam.Value, "(?<!\\\\),");
				// Values fill GsmValues by position. Values beyond the parameter's value count are
				// ignored, and an unknown header is not an error.
				if (gsmParameter != null)
				{
					for (int i = 0; i < values.Length; i++)
					{
						if (gsmParameter.GsmValues.Count > i)
						{
							gsmParameter.GsmValues[i].Value = values[i];
						}
					}
				}
				// Runs for every kept line, whether or not a parameter matched, so a header that
				// names a group request also spreads its values over the group's member
				// parameters.
				SetValuesInGroupResponse(model, messageParam.Header, values);
			}
		}

		/// <summary>
		/// Parses the reply to one AT+Header? read query and stores the value in the parameter with
		/// that CtrlHeader. Example: AT+MODE? CRLF +MODE:server CRLF OK gives the tokens AT+MODE?,
		/// +MODE:server and OK, so the header is MODE and the value is server, which
		/// ValidateAndSetValue stores as 1. The logger is used only by the D47 and APN branches.
		/// </summary>
		public static void SetTextFromModule_GSMctrl(GsmModel model, string message, ILogger logger)
		{
			ObservableCollection<GsmParameter> parameters = model.GetParametrs();
			List<string> tokens = [];
			// An MStatCheck reply is kept as one token because its values sit behind several
			// space-separated labels that ExtractValues reads together.
			if (message.Contains("MStatCheck"))
			{
				message = ConvertToSingleLine(message);
				tokens.Add(message);
			}
			else
			{
				// After whitespace is collapsed, the value comes only from the token holding ':'.
				// Text after a space in the reply becomes a separate token and is not part of the
				// value.
				message = RemoveSpace(message);
				tokens = message.Split(StateSplitSeparator, StringSplitOptions.RemoveEmptyEntries).ToList();
			}
			string header = "";
			string valueText = "";
			// Later tokens overwrite earlier ones, so the last query echo and the last token with
			// ':' win. Tokens containing /? are not taken as the query.
			foreach (string item in tokens)
			{
				if (item.Contains("MStatCheck"))
				{
					header = "MStatCheck";
					valueText = ExtractValues(item);
					break;
				}
				if (item.Contains('?') && !item.Contains("/?"))
				{
					// Splitting AT+MODE? on '+' and '?' gives AT, MODE and an empty piece, so
					// index 1 is the name.
					header = item.Split(['+', '?'])[1];
				}
				if (item.Contains(':'))
				{
					// Only the first ':' splits, so a value such as 12:30 keeps its own colon.
					valueText = item.Split(':', 2)[1];
				}
			}
			// If no token matched, header stays empty and a parameter is found only if one has an
			// empty CtrlHeader; every branch below uses ?. so a null parameter receives nothing.
			GsmParameter gsmParameter = parameters.FirstOrDefault((GsmParameter p) => p.CtrlHeader == header);
			// The count-checked branches use this comma split; the enum, NetMode and status
			// branches use the whole valueText.
			string[] splitValue = valueText.Split(',');
			int netModeIndex = 0;
			switch (header)
			{
			default:
				gsmParameter?.SetValue(valueText);
				break;
			case "MODE":
				ValidateAndSetValue<WorkingModeCtrl>(gsmParameter, valueText);
				break;
			case "AUTHTYPE":
				ValidateAndSetValue<AuthTypeCeGsmCtrl>(gsmParameter, valueText);
				break;
			case "IPTRANSPORT":
				ValidateAndSetValue<IpTransport>(gsmParameter, valueText);
				break;
			case "SmsCRC":
				ValidateAndSetValue<SmsCrcValues>(gsmParameter, valueText);
				break;
			case "NetMode":
				netModeIndex = Array.IndexOf(NetMode, valueText);
				gsmParameter?.SetValue(netModeIndex);
				break;
			// The count-checked branches need exactly the given number of comma fields and call
			// PingError otherwise: 3 for APN and ResClient, 2 for FotaHttp, 4 for Rem4, Rem6 and
			// MStatCheck, and 7 for DCell.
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
				ValidateAndSetValueSimSwitch(valueText, gsmParameter);
				break;
			case "Rem4":
			case "Rem6":
				ValidateAndSetValue(gsmParameter, splitValue, 4);
				break;
			// DStat and StNet store readable text. The code or word goes through the resource
			// lookups, and an unknown one is stored as received.
			case "DStat":
			{
				string modemStatus = GetStatusRegistrationModem(valueText.ToString());
				gsmParameter?.SetValue(modemStatus);
				break;
			}
			case "StNet":
			{
				string networkStatus = GetStatusRegistrationNetwork(valueText.ToString());
				gsmParameter?.SetValue(networkStatus);
				break;
			}
			// ExtractValues returns four comma fields, or an empty string that splits into a
			// single field and so ends in PingError.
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
				ValidateAndSetValue<AntennaSwitchCtrl>(gsmParameter, valueText);
				break;
			}
		}

		/// <summary>
		/// Reads a mode,sim pair: Prior,sim2 stores 1 in value 0 and 1 in value 1. With fewer than
		/// two fields the parameter is left unchanged, and extra fields are ignored. The names are
		/// parsed before the null check on the parameter, so an unknown name makes Enum.Parse throw
		/// an ArgumentException even when no parameter matched.
		/// </summary>
		private static void ValidateAndSetValueSimSwitch(string valueCommand, GsmParameter parametr)
		{
			string[] fields = valueCommand.Split(',');
			if (fields.Length >= 2)
			{
				string modeName = fields[0];
				int mode = (int)Enum.Parse(typeof(ModeSimSwitch), modeName);
				string simName = fields[1];
				int simNumber = (int)Enum.Parse(typeof(ValueSimSwitchSimNumber), simName);
				parametr?.SetValue(mode);
				parametr?.SetValue(simNumber, 1);
			}
		}

		/// <summary>
		/// Needs exactly eight fields; otherwise it logs the resource error with the CtrlHeader and
		/// stores nothing. Field 4 goes to value 0, field 0 to value 1, fields 5 to 7 to values 2
		/// to 4, and fields 1 to 3 to values 5 to 7. GetParseValueCommandCtrlForWrite writes values
		/// 1,5,6,7,0,2,3,4, which is the inverse, so each field is written back in the position it
		/// was read from.
		/// </summary>
		private static void ValidateAndSetValueAPN(ILogger logger, GsmParameter parametr, string[] valueSplit)
		{
			if (valueSplit.Length != 8)
			{
				logger.LogError(string.Format(Resources.Error_Param_NotConfigured, parametr?.CtrlHeader));
				return;
			}
			string field0 = valueSplit[0];
			string field1 = valueSplit[1];
			string field2 = valueSplit[2];
			string field3 = valueSplit[3];
			string field4 = valueSplit[4];
			string field5 = valueSplit[5];
			string field6 = valueSplit[6];
			string field7 = valueSplit[7];
			parametr?.SetValue(field4);
			parametr?.SetValue(field0, 1);
			parametr?.SetValue(field5, 2);
			parametr?.SetValue(field6, 3);
			parametr?.SetValue(field7, 4);
			parametr?.SetValue(field1, 5);
			parametr?.SetValue(field2, 6);
			parametr?.SetValue(field3, 7);
		}

		/// <summary>
		/// Needs exactly eleven fields; otherwise it logs and stores nothing. Fields 0, 2 and 3 are
		/// status codes turned into text by the lookup methods, and an unknown code is kept as is.
		/// The '&lt;' before field 4 and the '&gt;' after field 10 are trimmed. Field i is stored
		/// in value i.
		/// </summary>
		private static void ValidateAndSetValueD47(ILogger logger, GsmParameter? gsmParameter, string[] splitValue)
		{
			if (splitValue.Length != 11)
			{
				logger.LogError(string.Format(Resources.Error_Param_NotConfigured, gsmParameter?.CtrlHeader));
				return;
			}
			string modemStatus = GetStatusRegistrationModem(splitValue[0]);
			string field1 = splitValue[1];
			string circuitSwitchedStatus = GetCurrentCircuitSwitchedStatus(splitValue[2]);
			string packetSwitchedStatus = GetPacketSwitchedStatus(splitValue[3]);
			string field4 = splitValue[4].TrimStart('<');
			string field5 = splitValue[5];
			string field6 = splitValue[6];
			string field7 = splitValue[7];
			string field8 = splitValue[8];
			string field9 = splitValue[9];
			string field10 = splitValue[10].TrimEnd('>');
			gsmParameter?.SetValue(modemStatus);
			gsmParameter?.SetValue(field1, 1);
			gsmParameter?.SetValue(circuitSwitchedStatus, 2);
			gsmParameter?.SetValue(packetSwitchedStatus, 3);
			gsmParameter?.SetValue(field4, 4);
			gsmParameter?.SetValue(field5, 5);
			gsmParameter?.SetValue(field6, 6);
			gsmParameter?.SetValue(field7, 7);
			gsmParameter?.SetValue(field8, 8);
			gsmParameter?.SetValue(field9, 9);
			gsmParameter?.SetValue(field10, 10);
		}

		/// <summary>
		/// Stores the enum's integer for a member name; for AuthTypeCeGsmCtrl, PAP stores 1.
		/// Enum.TryParse also accepts a numeric string, so 7 parses even though no member has that
		/// value. An empty or unknown name goes to PingError.
		/// </summary>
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

		/// <summary>
		/// Field i is stored in value i only when the field count equals validParametersCount
		/// exactly. A reply with one field too many or too few changes nothing and calls PingError.
		/// </summary>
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

		/// <summary>
		/// Takes the FW, HW, Test and Date labels out of a single-line MStatCheck reply and returns
		/// them as four comma fields. FW has two comma-separated parts, and these are joined with
		/// ';' so that the later comma split still gives four fields: FW:1.2,3.4 HW:5 Test:ok
		/// Date:x gives 1.2;3.4,5,ok,x. If any label is missing, the result is empty.
		/// </summary>
		private static string ExtractValues(string item)
		{
			Match firmwareMatch = Regex.Match(item, "FW:([^,\\s]+),([^,\\s]+)");
			Match hardwareMatch = Regex.Match(item, "HW:([^,\\s]+)");
			Match testMatch = Regex.Match(item, "Test:([^,\\s]+)");
			Match dateMatch = Regex.Match(item, "Date:(\\S+)");
			if (firmwareMatch.Success && hardwareMatch.Success && testMatch.Success && dateMatch.Success)
			{
				string firmware = firmwareMatch.Groups[1].Value + ";" + firmwareMatch.Groups[2].Value;
				string hardware = hardwareMatch.Groups[1].Value;
				string test = testMatch.Groups[1].Value;
				string date = dateMatch.Groups[1].Value;
				return $"{firmware},{hardware},{test},{date}";
			}
			return string.Empty;
		}

		/// <summary>
		/// Turns a multi-line MStatCheck reply into one space-separated line without the OK status.
		/// CRLFs become spaces, an OK surrounded by whitespace or at the end is removed, and
		/// anything from the first remaining " OK" after position 0 is cut off. The upper-case
		/// +MSTATCHECK: label is rewritten as +MStatCheck:.
		/// </summary>
		private static string ConvertToSingleLine(string input)
		{
			string text = input.Replace("\r\n", " ");
			text = Regex.Replace(text, "\\s+OK\\s+", " ");
			text = Regex.Replace(text, "\\s+OK$", "");
			int okIndex = text.IndexOf(" OK");
			if (okIndex > 0)
			{
				text = text.Substring(0, okIndex);
			}
			text = text.Replace("+MSTATCHECK:", "+MStatCheck:");
			text = Regex.Replace(text, "\\s+", " ");
			return text.Trim();
		}

		/// <summary>
		/// Parses the module's reply to one AT+Header=value write and returns a status text. Parts
		/// holding /? or a NUL are dropped. Any part with no '/', no AT+ and not equal to OK is
		/// returned at once as the error, for example ERROR. Otherwise parts[0] is the echoed
		/// command, its value is parsed back into the model, and parts[1] is returned; after the
		/// error check, that part is OK or another part holding '/' or AT+.
		/// </summary>
		public static string GetResultWriteCommand_GSMctrl(GsmModel model, string message)
		{
			message = RemoveSpace(message);
			string[] parts = (from part in message.Split(StateSplitSeparator, StringSplitOptions.RemoveEmptyEntries)
				select part.Trim() into part
				where !part.Contains("/?") && !part.Contains("\0")
				select part).ToArray();
			if (parts.Length == 0)
			{
				return "No valid message parts";
			}
			string errorText = parts.FirstOrDefault((string x) => !x.Contains('/') && !x.Contains(START_COMMAND_AT) && !(x == "OK"));
			if (errorText != null)
			{
				return errorText;
			}
			// Only the first '=' splits, so the value may itself contain '='. AT+MODE=server gives
			// AT+MODE and server.
			string[] echoParts = parts[0].Split('=', 2);
			if (echoParts.Length < 2)
			{
				return $"Invalid command {echoParts}";
			}
			string[] commandParts = echoParts[0].Split('+', 2);
			// This throws when the echo has no '+'. A reply made of a single token throws at
			// parts[1].
			string header = commandParts[1];
			string valueText = echoParts[1];
			GsmParameter gsmParameter = model.GetParametrs().FirstOrDefault((GsmParameter p) => p.CtrlHeader == header);
			int intValue = 0;
			string[] fields = valueText.Split(',');
			// The branches read the echoed value in the same layout that
			// GetParseValueCommandCtrlForWrite writes, so the model takes the value just written.
			// Example: AT+MODE=server followed by OK stores 1 and returns OK. Here an unknown enum
			// name makes Enum.Parse throw instead of calling PingError.
			switch (header)
			{
			case "MODE":
				intValue = (int)Enum.Parse(typeof(WorkingModeCtrl), valueText);
				gsmParameter?.SetValue(intValue);
				break;
			case "AUTHTYPE":
			{
				// AUTHTYPE is written as selector,name, such as SIM1,PAP, so field 1 holds the
				// name and PAP stores 1.
				string authTypeName = valueText.Split(',')[1];
				intValue = (int)Enum.Parse(typeof(AuthTypeCeGsmCtrl), authTypeName);
				gsmParameter?.SetValue(intValue);
				break;
			}
			case "IPTRANSPORT":
				intValue = (int)Enum.Parse(typeof(IpTransport), valueText);
				gsmParameter?.SetValue(intValue);
				break;
			case "SmsCRC":
				intValue = (int)Enum.Parse(typeof(SmsCrcValues), valueText);
				gsmParameter?.SetValue(intValue);
				break;
			case "NetMode":
				intValue = Array.IndexOf(NetMode, valueText);
				gsmParameter?.SetValue(intValue);
				break;
			case "APN":
			{
				// APN is written as a SIM selector followed by three values, so field 0 is skipped
				// and fields 1 to 3 go to values 0 to 2. With fewer than four fields nothing is
				// stored.
				if (fields.Length < 4)
				{
					break;
				}
				string field1 = fields[1];
				string field2 = fields[2];
				string field3 = fields[3];
				gsmParameter?.SetValue(field1);
				gsmParameter?.SetValue(field2, 1);
				gsmParameter?.SetValue(field3, 2);
				break;
			}
			// These are written as selector,value; see SetParamGsmValues.
			case "ApnName":
			case "ApnUser":
			case "ApnPass":
				SetParamGsmValues(gsmParameter, fields);
				break;
			// ResClient, FotaHttp, Rem4 and Rem6 carry no SIM selector. Field i goes to value i;
			// too few fields store nothing, and extra fields are ignored.
			case "ResClient":
			{
				if (fields.Length < 3)
				{
					break;
				}
				string field0 = fields[0];
				string field1 = fields[1];
				string field2 = fields[2];
				gsmParameter?.SetValue(field0);
				gsmParameter?.SetValue(field1, 1);
				gsmParameter?.SetValue(field2, 2);
				break;
			}
			case "FotaHttp":
			{
				if (fields.Length < 2)
				{
					break;
				}
				string field0 = fields[0];
				string field1 = fields[1];
				gsmParameter?.SetValue(field0);
				gsmParameter?.SetValue(field1, 1);
				break;
			}
			case "SIMSWITCH":
			{
				string[] simSwitchFields = valueText.Split(',');
				string modeName = simSwitchFields[0];
				int mode = (int)Enum.Parse(typeof(ModeSimSwitch), modeName);
				string simName = simSwitchFields[1];
				int simNumber = (int)Enum.Parse(typeof(ValueSimSwitchSimNumber), simName);
				gsmParameter?.SetValue(mode);
				gsmParameter?.SetValue(simNumber, 1);
				break;
			}
			case "Rem4":
			case "Rem6":
			{
				if (fields.Length < 4)
				{
					break;
				}
				string field0 = fields[0];
				string field1 = fields[1];
				string field2 = fields[2];
				string field3 = fields[3];
				gsmParameter?.SetValue(field0);
				gsmParameter?.SetValue(field1, 1);
				gsmParameter?.SetValue(field2, 2);
				gsmParameter?.SetValue(field3, 3);
				break;
			}
			// Same field-to-value mapping as ValidateAndSetValueAPN, but it accepts eight or more
			// fields rather than exactly eight, and it does not log.
			case "APN4":
			case "APN6":
			case "APN2":
			case "APN3":
			case "APN5":
			{
				if (fields.Length < 8)
				{
					break;
				}
				string field0 = fields[0];
				string field1 = fields[1];
				string field2 = fields[2];
				string field3 = fields[3];
				string field4 = fields[4];
				string field5 = fields[5];
				string field6 = fields[6];
				string field7 = fields[7];
				gsmParameter?.SetValue(field4);
				gsmParameter?.SetValue(field0, 1);
				gsmParameter?.SetValue(field5, 2);
				gsmParameter?.SetValue(field6, 3);
				gsmParameter?.SetValue(field7, 4);
				gsmParameter?.SetValue(field1, 5);
				gsmParameter?.SetValue(field2, 6);
				gsmParameter?.SetValue(field3, 7);
				break;
			}
			// reboot is the last command of a write batch and has no parameter to update.
			case "reboot":
				return parts[1];
			default:
				// Any other header stores the whole value text, commas included, in value 0.
				gsmParameter?.SetValue(valueText, 0);
				break;
			}
			return parts[1];
			// One field is the value itself. Two fields are selector,value, so the second is kept.
			// Any other count stores nothing.
			static void SetParamGsmValues(GsmParameter gsmParameter, string[] strings)
			{
				if (strings.Length == 1)
				{
					string field = strings[0];
					gsmParameter?.SetValue(field, 0);
				}
				else if (strings.Length == 2)
				{
					string field = strings[1];
					gsmParameter?.SetValue(field, 0);
				}
			}
		}

		/// <summary>
		/// Every whitespace run, line breaks included, becomes one space, and the ends are trimmed;
		/// AT+MODE? CRLF +MODE:auto CRLF OK becomes AT+MODE? +MODE:auto OK.
		/// </summary>
		private static string RemoveSpace(string resp)
		{
			return Regex.Replace(resp, "\\s+", " ").Trim();
		}

		/// <summary>
		/// Spreads a group reply over the group's member parameters. The group is found by
		/// CtrlHeader. Its ParamNames are joined to the model's parameters by CtrlHeader; the join
		/// keeps ParamNames order and drops names that have no parameter. Value i goes to the i-th
		/// joined parameter if it has any GsmValues. There must not be more values than joined
		/// parameters, or parameters[i] throws ArgumentOutOfRangeException.
		/// </summary>
		private static void SetValuesInGroupResponse(GsmModel model, string ctrlGroupHeader, string[] values)
		{
			GroupGsmRequest groupGsmRequest = model.GroupRequests.FirstOrDefault((GroupGsmRequest x) => x.CtrlHeader == ctrlGroupHeader);
			if (groupGsmRequest == null)
			{
				return;
			}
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

		/// <summary>
		/// Only the exact ProtocolName ceGSMctrl selects the line-based reader; any other name,
		/// null included, goes to the legacy byte reader.
		/// </summary>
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

		/// <summary>
		/// Builds legacy hex SMS texts for the parameters marked Send. Their texts are sorted by
		/// length and packed by GroupStrings. The LastSend parameter and the header 42 parameter
		/// are held back and placed together in the last SMS. Each group is framed by
		/// CreateSmsBegining and 03, and AddCheckSum appends the sum when asked.
		/// </summary>
		private static List<string> GetSmsLegacy(GsmModel gsmModel, string password, int smsMaxLenght, bool addCheckSum)
		{
			List<string> smsTexts = new List<string>();
			IEnumerable<GsmParameter> source = gsmModel.GetParametrs().Where((GsmParameter x) => x.Send);
			// When anything is sent, the first parameter with header 68 or 34 in model order is
			// also marked Send, so it joins every such batch. At least one such parameter must
			// exist because workModeParams[0] is read. The Send flag is changed on the model
			// itself, not only for this call.
			if (source.ToList().Count > 0)
			{
				List<GsmParameter> workModeParams = gsmModel.GetParametrs().Where((GsmParameter x) => x.Header == 68 || x.Header == 34).ToList();
				if (!workModeParams[0].Send)
				{
					workModeParams[0].Send = true;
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
			// OrderBy is stable, so texts of equal length keep model order.
			IOrderedEnumerable<GsmParameter> orderedEnumerable = from x in source
				where !x.LastSend && x.Header != 42
				orderby x.GetSmsText().Length
				select x;
			List<string> parameterTexts = new List<string>();
			foreach (GsmParameter parameter in orderedEnumerable)
			{
				parameterTexts.Add(parameter.GetSmsText());
			}
			// 22 equals the frame around the parameters for a password under eight characters: 2
			// for 01, 16 for the padded password, 2 for 02 and 2 for 03. 28 adds the four checksum
			// digits and the 04.
			int realMaxLenght = ((!addCheckSum) ? (smsMaxLenght - 22) : (smsMaxLenght - 28));
			List<List<string>> groups = GroupStrings(parameterTexts, realMaxLenght);
			int groupIndex = -1;
			// The held-back texts join the first group that still has room for both, the password
			// text before the LastSend text. That group is then moved to the end, so both go in
			// the last SMS. If no group has room, they form a new last group, and string.Join
			// skips whichever of the two is empty.
			if (!string.IsNullOrEmpty(lastSendParam) || !string.IsNullOrEmpty(passwordParam))
			{
				// The size check counts lastSendParam and passwordParam lengths with the group, so
				// the chosen group stays within realMaxLenght after they are appended.
				if (groups.Any((List<string> x) => string.Join("", x).Length + lastSendParam.Length + passwordParam.Length <= realMaxLenght))
				{
					List<string> item = groups.First((List<string> x) => string.Join("", x).Length + lastSendParam.Length + passwordParam.Length <= realMaxLenght);
					if (!string.IsNullOrEmpty(passwordParam))
					{
						item.Add(passwordParam);
					}
					if (!string.IsNullOrEmpty(lastSendParam))
					{
						item.Add(lastSendParam);
					}
					// IndexOf finds the group by reference, and Move keeps the other groups in
					// order: with groups A, B and C and B chosen, the result is A, C, B.
					groupIndex = groups.IndexOf(item);
					ObservableCollection<List<string>> reorderedGroups = new ObservableCollection<List<string>>(groups);
					reorderedGroups.Move(groupIndex, groups.Count - 1);
					groups = reorderedGroups.ToList();
				}
				else
				{
					groups.Add(new List<string>
					{
						passwordParam,
						lastSendParam
					});
				}
			}
			// Each SMS text is 01, the password, 02, the group's parameter texts and 03.
			foreach (List<string> group in groups)
			{
				StringBuilder stringBuilder = new StringBuilder();
				CreateSmsBegining(ref stringBuilder, password);
				stringBuilder.Append(string.Join("", group));
				stringBuilder.Append(END_SMS);
				smsTexts.Add(stringBuilder.ToString());
			}
			if (addCheckSum)
			{
				AddCheckSum(smsTexts);
			}
			return smsTexts;
		}

		/// <summary>
		/// Builds ceGSMctrl SMS texts for the parameters marked Send. Each message is the head
		/// *$password$, a part marker line, an optional SIM line, as many parameter texts as fit
		/// and an optional CRC line. The SIM number and the CRC flag are read from the SimNumber
		/// and CrcOutSms parameters, which must both exist, and neither is sent as a parameter
		/// text. Parameters flagged LastSend are left out.
		/// </summary>
		public static List<string> GetSms_ceGSMctrl(GsmModel gsmModel, string password, int smsMaxLenght, bool addCheckSum)
		{
			List<string> messages = new List<string>();
			ObservableCollection<GsmParameter> parametrs = gsmModel.GetParametrs();
			int simNumber = Convert.ToInt32(parametrs.FirstOrDefault((GsmParameter x) => x.CtrlHeader == "SimNumber").GsmValues[0].Value);
			bool addCrc = Convert.ToInt32(parametrs.FirstOrDefault((GsmParameter x) => x.CtrlHeader == "CrcOutSms").GsmValues[0].Value) == 1;
			IEnumerable<GsmParameter> source = gsmModel.GetParametrs().Where((GsmParameter x) => x.Send && x.CtrlHeader != "SimNumber");
			string header = "*$" + password + "$\n";
			// SimNumber 0 means no SIM line; 2 gives SIM2 followed by a newline.
			string simLine = ((simNumber != 0) ? $"SIM{simNumber}{STRING_SEPARATOR}" : "");
			IOrderedEnumerable<GsmParameter> orderedEnumerable = from x in source
				where !x.LastSend
				orderby x.GetSmsCeCtrlText(hasSymbol: false).Length
				select x;
			List<string> parameterTexts = new List<string>();
			foreach (GsmParameter parameter in orderedEnumerable)
			{
				if (parameter.CtrlHeader != "CrcOutSms")
				{
					parameterTexts.Add(parameter.GetSmsCeCtrlText(hasSymbol: false));
				}
			}
			// The head and SIM line lengths are taken off the limit before grouping. Example: with
			// smsMaxLenght 160 and password 1234, the head *$1234$ plus newline is 8 characters
			// and SIM1 plus newline is 5, leaving 160 - 8 - 5 - 7 = 140 for parameter texts.
			int maxLength = smsMaxLenght - header.Length - simLine.Length - 7;
			List<List<string>> groups = GroupStrings(parameterTexts, maxLength);
			int partNumber = 1;
			int count = groups.Count;
			foreach (List<string> group in groups)
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append(header);
				// The part marker is | followed by the part number and then the part count, with
				// nothing between them, so part 1 of 2 gives |12.
				stringBuilder.Append($"|{partNumber}{count}{STRING_SEPARATOR}");
				if (simNumber != 0)
				{
					stringBuilder.Append(simLine);
				}
				stringBuilder.AppendJoin("", group);
				// Drops the final character built so far, which is the last character of the
				// group's last parameter text.
				stringBuilder.Remove(stringBuilder.Length - 1, 1);
				// Crc32Ctrl computes the CRC over everything built so far, from *$ through the
				// newline just added, and the result is appended after CRC=, so the CRC line does
				// not cover itself.
				if (addCrc)
				{
					stringBuilder.Append("\n");
					string crc = Crc32Ctrl.CalculateCrc32Hex(stringBuilder.ToString());
					stringBuilder.Append($"CRC={crc}");
				}
				messages.Add(stringBuilder.ToString());
				partNumber++;
			}
			return messages;
		}

		/// <summary>
		/// Same layout and grouping as GetSms_ceGSMctrl, but the message lines come from
		/// GetTcpCeCtrlText while the sort still uses the length of GetSmsCeCtrlText. CrcOutSms is
		/// not filtered out of the texts here. GroupStrings measures the TCP texts, so the size
		/// limit applies to what is actually put in the message.
		/// </summary>
		public static List<string> GetSmsToReadList(GsmModel gsmModel, string password, int smsMaxLenght, bool addCheckSum)
		{
			List<string> messages = new List<string>();
			ObservableCollection<GsmParameter> parametrs = gsmModel.GetParametrs();
			int simNumber = Convert.ToInt32(parametrs.FirstOrDefault((GsmParameter x) => x.CtrlHeader == "SimNumber").GsmValues[0].Value);
			bool addCrc = Convert.ToInt32(parametrs.FirstOrDefault((GsmParameter x) => x.CtrlHeader == "CrcOutSms").GsmValues[0].Value) == 1;
			IEnumerable<GsmParameter> source = gsmModel.GetParametrs().Where((GsmParameter x) => x.Send && x.CtrlHeader != "SimNumber");
			string header = "*$" + password + "$\n";
			string simLine = ((simNumber != 0) ? $"SIM{simNumber}{STRING_SEPARATOR}" : "");
			IOrderedEnumerable<GsmParameter> orderedEnumerable = from x in source
				where !x.LastSend
				orderby x.GetSmsCeCtrlText(hasSymbol: false).Length
				select x;
			List<string> parameterTexts = new List<string>();
			foreach (GsmParameter parameter in orderedEnumerable)
			{
				parameterTexts.Add(parameter.GetTcpCeCtrlText(hasSymbol: false));
			}
			int maxLength = smsMaxLenght - header.Length - simLine.Length - 7;
			List<List<string>> groups = GroupStrings(parameterTexts, maxLength);
			int partNumber = 1;
			int count = groups.Count;
			foreach (List<string> group in groups)
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append(header);
				stringBuilder.Append($"|{partNumber}{count}{STRING_SEPARATOR}");
				if (simNumber != 0)
				{
					stringBuilder.Append(simLine);
				}
				stringBuilder.AppendJoin("", group);
				stringBuilder.Remove(stringBuilder.Length - 1, 1);
				if (addCrc)
				{
					stringBuilder.Append("\n");
					string crc = Crc32Ctrl.CalculateCrc32Hex(stringBuilder.ToString());
					stringBuilder.Append($"CRC={crc}");
				}
				messages.Add(stringBuilder.ToString());
				partNumber++;
			}
			return messages;
		}

		/// <summary>
		/// Builds the same framed messages for an explicit parameter array instead of the Send
		/// flags. A request holding only the ceGSMCtrl_SIM_NUMBER symbol gives no messages.
		/// Otherwise only CrcOutSms is filtered out, and texts are sorted and grouped by their
		/// GetTcpCeCtrlText length. The model's SimNumber and CrcOutSms parameters are still read
		/// for the SIM line and the CRC flag, so both must exist.
		/// </summary>
		public static List<string> GetMessageList_ReadTcp_ceGSMctrl(GsmModel gsmModel, string password, int smsMaxLenght, GsmParameter[] gsmParameters)
		{
			List<string> messages = new List<string>();
			ObservableCollection<GsmParameter> parametrs = gsmModel.GetParametrs();
			int simNumber = Convert.ToInt32(parametrs.FirstOrDefault((GsmParameter x) => x.CtrlHeader == "SimNumber").GsmValues[0].Value);
			bool addCrc = Convert.ToInt32(parametrs.FirstOrDefault((GsmParameter x) => x.CtrlHeader == "CrcOutSms").GsmValues[0].Value) == 1;
			if (gsmParameters.Length == 1 && gsmParameters.First().Symbol == "ceGSMCtrl_SIM_NUMBER")
			{
				return messages;
			}
			string header = "*$" + password + "$\n";
			string simLine = ((simNumber != 0) ? $"SIM{simNumber}{STRING_SEPARATOR}" : "");
			IOrderedEnumerable<GsmParameter> orderedEnumerable = from x in gsmParameters
				where !x.LastSend
				orderby x.GetTcpCeCtrlText(hasSymbol: false).Length
				select x;
			List<string> parameterTexts = new List<string>();
			foreach (GsmParameter parameter in orderedEnumerable)
			{
				if (parameter.CtrlHeader != "CrcOutSms")
				{
					parameterTexts.Add(parameter.GetTcpCeCtrlText(hasSymbol: false));
				}
			}
			int maxLength = smsMaxLenght - header.Length - simLine.Length - 7;
			List<List<string>> groups = GroupStrings(parameterTexts, maxLength);
			int partNumber = 1;
			int count = groups.Count;
			foreach (List<string> group in groups)
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append(header);
				stringBuilder.Append($"|{partNumber}{count}{STRING_SEPARATOR}");
				if (simNumber != 0)
				{
					stringBuilder.Append(simLine);
				}
				stringBuilder.AppendJoin("", group);
				stringBuilder.Remove(stringBuilder.Length - 1, 1);
				if (addCrc)
				{
					stringBuilder.Append("\n");
					string crc = Crc32Ctrl.CalculateCrc32Hex(stringBuilder.ToString());
					stringBuilder.Append($"CRC={crc}");
				}
				messages.Add(stringBuilder.ToString());
				partNumber++;
			}
			return messages;
		}

		/// <summary>
		/// Only the exact ProtocolName ceGSMctrl selects the line-based builder; every other name
		/// uses the legacy hex builder.
		/// </summary>
		public static List<string> GetSmsList(GsmModel gsmModel, string password, int smsMaxLenght, bool addCheckSum, int simNumber = 1)
		{
			return (gsmModel.ProtocolName == "ceGSMctrl") ? GetSms_ceGSMctrl(gsmModel, password, smsMaxLenght, addCheckSum) : GetSmsLegacy(gsmModel, password, smsMaxLenght, addCheckSum);
		}

		/// <summary>
		/// Builds the same legacy texts as GetSmsLegacy, except that no header 68 or 34 parameter
		/// is added to the batch, and returns them as bytes. The hex text is encoded as ASCII, one
		/// byte per hex character, so 01 becomes 0x30 0x31. With addMcp, each message is wrapped by
		/// McpUtils.MCP_for_NB and those frames are returned instead.
		/// </summary>
		public static List<byte[]> GetSmsListInBytes(GsmModel gsmModel, string password, int smsMaxLenght, bool addCheckSum, bool addMcp)
		{
			List<string> smsTexts = new List<string>();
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
			List<string> parameterTexts = new List<string>();
			foreach (GsmParameter parameter in orderedEnumerable)
			{
				parameterTexts.Add(parameter.GetSmsText());
			}
			int realMaxLenght = ((!addCheckSum) ? (smsMaxLenght - 22) : (smsMaxLenght - 28));
			List<List<string>> groups = GroupStrings(parameterTexts, realMaxLenght);
			int groupIndex = -1;
			if (!string.IsNullOrEmpty(lastSendParam) || !string.IsNullOrEmpty(passwordParam))
			{
				if (groups.Any((List<string> x) => string.Join("", x).Length + lastSendParam.Length + passwordParam.Length <= realMaxLenght))
				{
					List<string> item = groups.First((List<string> x) => string.Join("", x).Length + lastSendParam.Length + passwordParam.Length <= realMaxLenght);
					if (!string.IsNullOrEmpty(passwordParam))
					{
						item.Add(passwordParam);
					}
					if (!string.IsNullOrEmpty(lastSendParam))
					{
						item.Add(lastSendParam);
					}
					groupIndex = groups.IndexOf(item);
					ObservableCollection<List<string>> reorderedGroups = new ObservableCollection<List<string>>(groups);
					reorderedGroups.Move(groupIndex, groups.Count - 1);
					groups = reorderedGroups.ToList();
				}
				else
				{
					groups.Add(new List<string>
					{
						passwordParam,
						lastSendParam
					});
				}
			}
			foreach (List<string> group in groups)
			{
				StringBuilder stringBuilder = new StringBuilder();
				CreateSmsBegining(ref stringBuilder, password);
				stringBuilder.Append(string.Join("", group));
				stringBuilder.Append(END_SMS);
				smsTexts.Add(stringBuilder.ToString());
			}
			if (addCheckSum)
			{
				AddCheckSum(smsTexts);
			}
			List<byte[]> smsBytes = new List<byte[]>();
			foreach (string sms in smsTexts)
			{
				smsBytes.Add(Encoding.ASCII.GetBytes(sms));
			}
			if (addMcp)
			{
				List<byte[]> mcpFrames = new List<byte[]>();
				{
					foreach (byte[] bytes in smsBytes)
					{
						mcpFrames.Add(McpUtils.MCP_for_NB(bytes));
					}
					return mcpFrames;
				}
			}
			return smsBytes;
		}

		/// <summary>
		/// Builds one request per command, in the given order. RequestImeiAT leaves the switch and
		/// adds its three AT lines; a command type with no case is skipped.
		/// </summary>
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
				list.AddRange(GainTextForImeiAT());
			}
			return list;
		}

		/// <summary>
		/// Builds an AT+Header? read query for each given parameter except SimNumber and CrcOutSms.
		/// ATO always ends the list, even when no query was added.
		/// </summary>
		public static List<string> GetCommandTextCtrl(GsmModel gsmModel, GsmParameter[] gsmParameters)
		{
			List<string> list = new List<string>();
			foreach (GsmParameter gsmParameter in gsmParameters)
			{
				if (!(gsmParameter.CtrlHeader == "SimNumber") && !(gsmParameter.CtrlHeader == "CrcOutSms"))
				{
					list.Add(START_COMMAND_AT + gsmParameter.CtrlHeader + END_COMMAND_AT);
				}
			}
			list.Add("ATO");
			return list;
		}

		/// <summary>
		/// Builds AT+Header=value writes for the given parameters that are marked Send and have
		/// ParType ReadWrite or Write; the value text comes from GetParseValueCommandCtrlForWrite.
		/// AT+reboot=1 is appended last, and only when at least one write was produced.
		/// </summary>
		public static List<string> GetCommandTextCtrlForWrite(GsmModel gsmModel, GsmParameter[] gsmParameters)
		{
			List<string> list = new List<string>();
			foreach (GsmParameter item in gsmParameters.Where((GsmParameter x) => x.Send).Where((GsmParameter x) => x.ParType == "ReadWrite" || x.ParType == "Write").ToList())
			{
				if (!(item.CtrlHeader == "SimNumber") && !(item.CtrlHeader == "CrcOutSms"))
				{
					string parseValueCommandCtrlForWrite = GetParseValueCommandCtrlForWrite(gsmModel, item);
					list.Add(START_COMMAND_AT + item.CtrlHeader + "=" + parseValueCommandCtrlForWrite);
				}
			}
			if (list.Count == 0)
			{
				return list;
			}
			list.Add("AT+reboot=1");
			return list;
		}

		/// <summary>
		/// Turns a parameter's stored values into the value part of an AT write, in the layout
		/// GetResultWriteCommand_GSMctrl reads back. The model must hold a SimNumber parameter: a
		/// stored 2 selects SIM2, and any other number selects SIM1. Enum codes are printed by
		/// name, so MODE 1 gives server, and a code with no member prints as its number. A NetMode
		/// code above 2 makes the array index throw.
		/// </summary>
		public static string GetParseValueCommandCtrlForWrite(GsmModel gsmModel, GsmParameter parameter)
		{
			string ctrlHeader = parameter.CtrlHeader;
			int simNumber = Convert.ToInt32(gsmModel.GetParametrs().Where((GsmParameter x) => x.CtrlHeader == "SimNumber").ToList()[0].GsmValues[0].Value);
			string simSelector = string.Empty;
			simSelector = ((simNumber == 2) ? "SIM2" : "SIM1");
			uint code = 0u;
			switch (ctrlHeader)
			{
			default:
				return parameter.GsmValues[0].Value.ToString();
			case "MODE":
				code = Convert.ToUInt32(parameter.GsmValues[0].Value);
				return ((WorkingModeCtrl)code).ToString();
			case "AUTHTYPE":
			{
				code = Convert.ToUInt32(parameter.GsmValues[0].Value);
				string authTypeName = ((AuthTypeCeGsmCtrl)code).ToString();
				return simSelector + "," + authTypeName;
			}
			case "IPTRANSPORT":
				code = Convert.ToUInt32(parameter.GsmValues[0].Value);
				return ((IpTransport)code).ToString();
			case "NetMode":
				code = Convert.ToUInt32(parameter.GsmValues[0].Value);
				return NetMode[code];
			// Example: with SIM 1 and values inet, user and pass, the result is
			// SIM1,inet,user,pass, and the reply parser skips field 0 when reading it back.
			case "APN":
			{
				string gsmValue0 = parameter.GsmValues[0].Value.ToString();
				string gsmValue1 = parameter.GsmValues[1].Value.ToString();
				string gsmValue2 = parameter.GsmValues[2].Value.ToString();
				return $"{simSelector},{gsmValue0},{gsmValue1},{gsmValue2}";
			}
			case "ApnName":
			case "ApnUser":
			case "ApnPass":
				return $"{simSelector},{parameter.GsmValues[0].Value}";
			case "ResClient":
			{
				string gsmValue0 = parameter.GsmValues[0].Value.ToString();
				string gsmValue1 = parameter.GsmValues[1].Value.ToString();
				string gsmValue2 = parameter.GsmValues[2].Value.ToString();
				return $"{gsmValue0},{gsmValue1},{gsmValue2}";
			}
			case "FotaHttp":
			{
				string gsmValue0 = parameter.GsmValues[0].Value.ToString();
				string gsmValue1 = parameter.GsmValues[1].Value.ToString();
				return gsmValue0 + "," + gsmValue1;
			}
			case "SIMSWITCH":
			{
				string modeName = ((ModeSimSwitch)Convert.ToUInt32(parameter.GsmValues[0].Value)).ToString();
				string simName = ((ValueSimSwitchSimNumber)Convert.ToUInt32(parameter.GsmValues[1].Value)).ToString();
				return modeName + "," + simName;
			}
			case "Rem4":
			case "Rem6":
			{
				string gsmValue0 = parameter.GsmValues[0].Value.ToString();
				string gsmValue1 = parameter.GsmValues[1].Value.ToString();
				string gsmValue2 = parameter.GsmValues[2].Value.ToString();
				string gsmValue3 = parameter.GsmValues[3].Value.ToString();
				return $"{gsmValue0},{gsmValue1},{gsmValue2},{gsmValue3}";
			}
			// Values 1 and 0 go through Convert.ToUInt32, so they must hold non-negative numbers.
			// The output order 1,5,6,7,0,2,3,4 is the inverse of the mapping in
			// ValidateAndSetValueAPN.
			case "APN4":
			case "APN6":
			case "APN2":
			case "APN3":
			case "APN5":
			{
				string gsmValue1 = Convert.ToUInt32(parameter.GsmValues[1].Value).ToString();
				string gsmValue5 = parameter.GsmValues[5].Value.ToString();
				string gsmValue6 = parameter.GsmValues[6].Value.ToString();
				string gsmValue7 = parameter.GsmValues[7].Value.ToString();
				string gsmValue0 = Convert.ToUInt32(parameter.GsmValues[0].Value).ToString();
				string gsmValue2 = parameter.GsmValues[2].Value.ToString();
				string gsmValue3 = parameter.GsmValues[3].Value.ToString();
				string gsmValue4 = parameter.GsmValues[4].Value.ToString();
				return $"{gsmValue1},{gsmValue5},{gsmValue6},{gsmValue7},{gsmValue0},{gsmValue2},{gsmValue3},{gsmValue4}";
			}
			}
		}

		/// <summary>
		/// Appends a checksum to each legacy SMS text in place. The body is the text after the
		/// first 02 and before the last 03. HexStringToBytes decodes it, applying its own chunk
		/// trimming first, and the bytes are added to a start value of 8000. The ushort sum wraps
		/// past 65535 unless overflow checking is on. Example: bytes 0x10 and 0x20 give 8000 + 48 =
		/// 8048, written as 1F70.
		/// </summary>
		private static void AddCheckSum(List<string> list)
		{
			List<string> bodies = new List<string>();
			foreach (string sms in list)
			{
				int startIndex = sms.IndexOf(END_PASSWORD) + 2;
				int endIndex = sms.LastIndexOf(END_SMS);
				bodies.Add(sms.Substring(startIndex, endIndex - startIndex));
			}
			List<ushort> sums = new List<ushort>();
			foreach (string body in bodies)
			{
				ushort sum = 8000;
				List<byte> bodyBytes = HexStringToBytes(body);
				foreach (byte b in bodyBytes)
				{
					sum += b;
				}
				sums.Add(sum);
			}
			for (int j = 0; j < list.Count; j++)
			{
				string sms = list[j];
				// The checksum goes after the closing 03, so each frame ends in 03, four hex
				// digits and 04.
				list[j] = sms + sums[j].ToString("X4") + "04";
			}
		}

		/// <summary>
		/// Packs strings, in the given order, into groups whose total length is at most maxLength.
		/// A string is appended while it fits; otherwise the current group is closed and the string
		/// starts the next one. A string already placed is skipped, so parameters with identical
		/// text are sent once. Null or empty input, or a maxLength of 0 or less, gives an empty
		/// list, and a single string longer than maxLength throws. With maxLength 10, aaaa, bbbb
		/// and cccccc give [aaaa, bbbb] and [cccccc].
		/// </summary>
		public static List<List<string>> GroupStrings(List<string> strings, int maxLength)
		{
			if (strings == null || strings.Count == 0 || maxLength <= 0)
			{
				return new List<List<string>>();
			}
			List<List<string>> groups = new List<List<string>>();
			List<string> currentGroup = new List<string>();
			HashSet<string> addedStrings = new HashSet<string>();
			foreach (string str in strings)
			{
				if (!addedStrings.Contains(str))
				{
					if (currentGroup.Sum((string s) => s.Length) + str.Length <= maxLength)
					{
						currentGroup.Add(str);
						addedStrings.Add(str);
						continue;
					}
					if (currentGroup.Count <= 0 || str.Length > maxLength)
					{
						throw new Exception("Параметр превышает допустимую длину СМС");
					}
					groups.Add(currentGroup);
					currentGroup = new List<string> { str };
					addedStrings.Add(str);
				}
			}
			if (currentGroup.Count > 0)
			{
				groups.Add(currentGroup);
			}
			return groups;
		}

		/// <summary>
		/// Encodes each character as its ASCII byte and does not decode hex, so 3D gives 0x33 0x44.
		/// </summary>
		public static byte[] StringToByteArray(string hex)
		{
			return Encoding.ASCII.GetBytes(hex);
		}

		/// <summary>
		/// Turns a received legacy SMS, given as hex text, into the bytes of its parameter section.
		/// Pairs of hex digits are parsed at the end; an odd last digit is ignored, and a non-hex
		/// pair makes Convert.ToByte throw.
		/// </summary>
		private static List<byte> HexStringToBytes(string hex)
		{
			// A NUL after position 0 ends the text, and the NUL itself is kept.
			int nulIndex = hex.IndexOf('\0');
			if (nulIndex > 0)
			{
				hex = hex.Substring(0, nulIndex + 1);
			}
			// Example: 0131323300FFFFFFFF023D011703 splits into the single chunk
			// 0131323300FFFFFFFF023D01; the 17 03 it ended with is put back below.
			string[] chunks = hex.Split(new string[2] { "170300", "1703" }, StringSplitOptions.RemoveEmptyEntries);
			// The first chunk containing M is removed, and after it the first chunk ending in 04,
			// which is how a checksum tail in the AddCheckSum format ends.
			string chunkWithM = chunks.FirstOrDefault((string x) => x.Contains('M'));
			chunks.FirstOrDefault((string x) => x.EndsWith("04"));
			if (!string.IsNullOrEmpty(chunkWithM))
			{
				List<string> chunkList = chunks.ToList();
				chunkList.Remove(chunkWithM);
				chunks = chunkList.ToArray();
			}
			if (chunks.ToList().FindIndex((string x) => x.EndsWith("04")) != -1)
			{
				List<string> chunkList = chunks.ToList();
				chunkList.RemoveAt(chunks.ToList().FindIndex((string x) => x.EndsWith("04")));
				chunks = chunkList.ToArray();
			}
			// With two or more chunks left and the last not ending in 04, each chunk is one SMS
			// part. Each part loses its head up to and including its first 02 and gets 1703 back,
			// and the parts are joined in order. Otherwise only chunks[0] is kept, trimmed the
			// same way. A chunk with no 02 loses only its first character, because IndexOf then
			// gives -1.
			if (chunks.Length >= 2 && !chunks[^1].EndsWith("04"))
			{
				for (int i = 0; i < chunks.Length; i++)
				{
					chunks[i] = chunks[i].Remove(0, chunks[i].IndexOf("02") + 2);
					chunks[i] += "1703";
				}
				hex = string.Empty;
				foreach (string chunk in chunks)
				{
					hex += chunk;
				}
			}
			else
			{
				chunks[0] = chunks[0].Remove(0, chunks[0].IndexOf("02") + 2);
				chunks[0] += "1703";
				hex = string.Empty;
				hex = chunks[0];
			}
			// Anything from the first remaining M onward is cut off.
			int mIndex = hex.IndexOf('M');
			if (mIndex != -1)
			{
				hex = hex.Remove(mIndex);
			}
			List<byte> bytes = new List<byte>(hex.Length / 2);
			for (int k = 0; k < hex.Length / 2; k++)
			{
				bytes.Add(Convert.ToByte(hex.Substring(k * 2, 2), 16));
			}
			return bytes;
		}

		/// <summary>
		/// Writes 01, the password as hex and 02, the head of every legacy frame.
		/// </summary>
		private static void CreateSmsBegining(ref StringBuilder sb, string Password)
		{
			sb.Append(BEGINNING_SMS);
			AddToStringBuilderModulPass(ref sb, Password);
			sb.Append(END_PASSWORD);
		}

		/// <summary>
		/// A password under eight characters is written as its character codes in hex, then 00,
		/// then FF pairs up to 16 hex digits: 123 gives 31323300FFFFFFFF, and an empty password
		/// gives 00 and seven FF. Eight or more characters are written as hex only, with no 00 and
		/// no padding. Convert.ToByte throws for any character above 255.
		/// </summary>
		private static void AddToStringBuilderModulPass(ref StringBuilder sb, string Password)
		{
			string passwordHex = string.Empty;
			if (Password.Length < 8)
			{
				foreach (char c in Password)
				{
					passwordHex += Convert.ToByte(c).ToString("X2");
				}
				passwordHex += END_STRING;
				if (passwordHex.Length < 16)
				{
					while (passwordHex.Length < 16)
					{
						passwordHex += "FF";
					}
				}
				sb.Append(passwordHex);
			}
			else
			{
				foreach (char c in Password)
				{
					sb.Append(Convert.ToByte(c).ToString("X2"));
				}
			}
		}

		/// <summary>
		/// With password 123 the result is 0131323300FFFFFFFF022F05FFFF1703; the other requests
		/// below use this layout and differ only in the command code and value.
		/// </summary>
		public static string GainTextForReadSetting(string password)
		{
			StringBuilder stringBuilder = new StringBuilder();
			CreateSmsBegining(ref stringBuilder, password);
			stringBuilder.Append(COMMAND_HEADER);
			stringBuilder.Append(COMMAND_HEADER_READ_SETTING);
			stringBuilder.Append(COMMAND_EMPTY_VALUE);
			stringBuilder.Append(END_PARAMETER);
			stringBuilder.Append(END_SMS);
			return stringBuilder.ToString();
		}

		public static string GainTextForRequestStatus(string password)
		{
			StringBuilder stringBuilder = new StringBuilder();
			CreateSmsBegining(ref stringBuilder, password);
			stringBuilder.Append(COMMAND_HEADER);
			stringBuilder.Append(COMMAND_HEADER_REQUEST_STATUS);
			stringBuilder.Append(COMMAND_EMPTY_VALUE);
			stringBuilder.Append(END_PARAMETER);
			stringBuilder.Append(END_SMS);
			return stringBuilder.ToString();
		}

		public static string GainTextForRequestMCVAL(string password)
		{
			StringBuilder stringBuilder = new StringBuilder();
			CreateSmsBegining(ref stringBuilder, password);
			stringBuilder.Append(COMMAND_HEADER);
			stringBuilder.Append(COMMAND_HEADER_REQUEST_MCVAL);
			stringBuilder.Append(COMMAND_EMPTY_VALUE);
			stringBuilder.Append(END_PARAMETER);
			stringBuilder.Append(END_SMS);
			return stringBuilder.ToString();
		}

		public static string GainTextForImei(string password)
		{
			StringBuilder stringBuilder = new StringBuilder();
			CreateSmsBegining(ref stringBuilder, password);
			stringBuilder.Append(COMMAND_HEADER);
			stringBuilder.Append(COMMAND_HEADER_IMEI);
			stringBuilder.Append(COMMAND_EMPTY_VALUE);
			stringBuilder.Append(END_PARAMETER);
			stringBuilder.Append(END_SMS);
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Unlike the ceGSMctrl query lists, these lines carry their own CRLF, and all three are
		/// added together in this order.
		/// </summary>
		public static List<string> GainTextForImeiAT()
		{
			return ["AT+ZGDC=10\r\n", "AT+GSN\r\n", "AT+ZGDC=0\r\n"];
		}

		public static string GainTextForIp(string password)
		{
			StringBuilder stringBuilder = new StringBuilder();
			CreateSmsBegining(ref stringBuilder, password);
			stringBuilder.Append(COMMAND_HEADER);
			stringBuilder.Append(COMMAND_HEADER_IP);
			stringBuilder.Append(COMMAND_EMPTY_VALUE);
			stringBuilder.Append(END_PARAMETER);
			stringBuilder.Append(END_SMS);
			return stringBuilder.ToString();
		}

		public static string GainTextForIpv6(string password)
		{
			StringBuilder stringBuilder = new StringBuilder();
			CreateSmsBegining(ref stringBuilder, password);
			stringBuilder.Append(COMMAND_HEADER);
			stringBuilder.Append(COMMAND_HEADER_IPv6);
			stringBuilder.Append(COMMAND_EMPTY_VALUE);
			stringBuilder.Append(END_PARAMETER);
			stringBuilder.Append(END_SMS);
			return stringBuilder.ToString();
		}

		public static string GainTextForICCID(string password)
		{
			StringBuilder stringBuilder = new StringBuilder();
			CreateSmsBegining(ref stringBuilder, password);
			stringBuilder.Append(COMMAND_HEADER);
			stringBuilder.Append(COMMAND_HEADER_ICCID);
			stringBuilder.Append(COMMAND_EMPTY_VALUE);
			stringBuilder.Append(END_PARAMETER);
			stringBuilder.Append(END_SMS);
			return stringBuilder.ToString();
		}

		/// <summary>
		/// The antenna change requests put 0001 or 0002 in the value slot where the other requests
		/// put FFFF.
		/// </summary>
		public static string GainTextForAntennaChangeIn(string password)
		{
			StringBuilder stringBuilder = new StringBuilder();
			CreateSmsBegining(ref stringBuilder, password);
			stringBuilder.Append(COMMAND_HEADER);
			stringBuilder.Append(COMMAND_HEADER_ANTENNA_CHANGE);
			stringBuilder.Append("0001");
			stringBuilder.Append(END_PARAMETER);
			stringBuilder.Append(END_SMS);
			return stringBuilder.ToString();
		}

		public static string GainTextForAntennaChangeOut(string password)
		{
			StringBuilder stringBuilder = new StringBuilder();
			CreateSmsBegining(ref stringBuilder, password);
			stringBuilder.Append(COMMAND_HEADER);
			stringBuilder.Append(COMMAND_HEADER_ANTENNA_CHANGE);
			stringBuilder.Append("0002");
			stringBuilder.Append(END_PARAMETER);
			stringBuilder.Append(END_SMS);
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Maps a numeric registration code to resource text; any other value, empty included, is
		/// returned unchanged. Used for DStat and for field 0 of D47.
		/// </summary>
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

		/// <summary>
		/// Maps field 2 of a D47 reply to resource text; unknown codes are returned unchanged.
		/// </summary>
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

		/// <summary>
		/// Maps the word in a StNet reply to resource text. Words are compared exactly, case
		/// included, and an unknown word is returned unchanged.
		/// </summary>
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

		/// <summary>
		/// Codes 1 to 7 give fixed technology names, and only 0 maps to resource text; any other
		/// code is returned unchanged.
		/// </summary>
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
