using Gurux.Common;
using Gurux.DLMS;
using Gurux.DLMS.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Oblatia.Hes.Exchanger.Drivers.Dlms
{
	internal static class Utils
	{
		/// <summary>
		/// Copies the day of week from the raw reply bytes into the first parsed date, and only
		/// when the reply holds a nested list whose second item is a byte array. On any other
		/// shape, or when fewer than 5 bytes remain, the parsed value is left as it was.
		/// </summary>
		internal static void CheckParsedReadResultForDateOfWeek(ref object parsedValue, object replayValue)
		{

			if (parsedValue is GXDateTime[] gXDateTimeArr && gXDateTimeArr.Any() && (replayValue is List<object> replayValueList) && replayValueList.Count > 0)
			{
				if (replayValueList[0] is List<object> replayValueSubArr && replayValueSubArr.Count > 1)
				{
					if (replayValueSubArr[1] is byte[] bytes && bytes != null)
					{
						object objDate = GetDataInternal(new GXByteBuffer(bytes), DataType.Date);
						if (objDate != null)
						{
							GXDateTime dtParsedDate = (GXDateTime)objDate;
							// The day of week and its skip flag are set together, so a 0xFF
							// weekday in the raw bytes marks the parsed date as having no weekday.
							gXDateTimeArr[0].DayOfWeek = dtParsedDate.DayOfWeek;
							if (dtParsedDate.Skip.HasFlag(DateTimeSkips.DayOfWeek))
							{
								gXDateTimeArr[0].Skip |= DateTimeSkips.DayOfWeek;
							}
							else
							{
								gXDateTimeArr[0].Skip &= ~DateTimeSkips.DayOfWeek;
							}
						}
					}
				}
			}

		}
		/// <summary>
		/// Reads only the date part (year, month, day, weekday), so it needs at least 5 bytes. Any
		/// exception becomes null, which callers treat as "leave the date alone".
		/// </summary>
		private static object GetDataInternal(GXByteBuffer buff, DataType type)
		{
			if (buff.Size - buff.Position < 5)
			{
				return null;
			}
			DateTimeExtraInfo info = 0;
			DateTimeSkips skip = 0;
			try
			{
				// Two bytes of year followed by one byte of month. For example, 07 E8 03 0F 05
				// reads as year 2024, month 3, day 15, weekday 5.
				ushort year = buff.GetUInt16();
				int month = buff.GetUInt8();
				if (month == 0xFF || month == 0)
				{
					month = 1;
					// Month is not used.
					skip |= DateTimeSkips.Month;
				}
				else if (month == (byte)0xFE)
				{
					month = 1;
					// A DST begin
					info |= DateTimeExtraInfo.DstBegin;
				}
				else if (month == (byte)0xFD)
				{
					month = 1;
					// A DST end
					info |= DateTimeExtraInfo.DstEnd;
				}
				//The seventh octet indicates the “day_of_month” as follows:
				//• the fields “year_high” and “year_low”, “month” and “day_of_month” shall always be defined
				//if the "date_time" is used;
				//• if the value of the "day_of_month" field is 0xFF, it shall be interpreted as, “not specified”;
				//• if the ”day_of_month” is 0xFE, then the last day of the month shall be used;
				//• if the ”day_of_month" is 0xFD, then the second last day of the month shall be used.
				int day = buff.GetUInt8();
				if (day == 0xFD)
				{
					day = 1;
					// Second last day of the month.
					info |= DateTimeExtraInfo.LastDay2;
				}
				else if (day == 0xFE)
				{
					day = 1;
					// Last day of the month.
					info |= DateTimeExtraInfo.LastDay;
				}
				else if (day < 1 || day == 0xFF)
				{
					day = 1;
					// Day is not used.
					skip |= DateTimeSkips.Day;
				}
				// Special month and day codes have already been replaced by 1, so the constructor
				// always gets a valid calendar value.
				GXDateTime dt = new GXDate(year, month, day);
				dt.Extra = info;
				dt.Skip |= skip;
				int dayOfWeek = buff.GetUInt8();
				if (dayOfWeek == 0xFF)
				{
					dt.Skip |= DateTimeSkips.DayOfWeek;
				}
				else
				{
					// Remove day of week.
					dt.Skip = dt.Skip & (~DateTimeSkips.DayOfWeek);
					dt.DayOfWeek = dayOfWeek;
				}
				return dt;
			}
			catch (Exception)
			{
				return null;
			}
		}
		internal static string ConvertStringToBytesString(string value)
		{
			if (value != null)
			{
				return GXCommon.ToHex(ConvertStringAsciiToBytes(value), false);
			}
			else
			{
				return string.Empty;
			}
		}

		internal static byte[] ConvertStringAsciiToBytes(string value)
		{

			if (value != null)
			{
				return ASCIIEncoding.ASCII.GetBytes(value);
			}
			return Array.Empty<byte>();
		}


		internal static byte[] ConvertBytesStringToBytes(string value)
		{
			if (value != null)
			{
				return GXCommon.HexToBytes(value);
			}
			else
			{
				return Array.Empty<byte>();
			}
		}
		internal static string ConvertBytesToStringAsscii(byte[] value)
		{
			return ASCIIEncoding.ASCII.GetString(value);
		}
		
		internal static bool IsAsciiString(string value)
		{
			// Null and empty both count as ASCII.
			if (string.IsNullOrEmpty(value)) return true;

			try
			{
				if (value.Any(c => c > 127))
					return false;
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// The value is a hex string, and the check applies to the bytes it decodes to. Malformed
		/// hex returns false.
		/// </summary>
		internal static bool IsAsciiBytes(string value)
		{
			if (string.IsNullOrEmpty(value)) return true;

			try
			{
				// Convert hex string to bytes
				byte[] data = Utils.ConvertBytesStringToBytes(value);
				foreach (var b in data)
				{
					if (b > 127)
						return false;
				}
				return true;
			}
			catch
			{
				return false;
			}
		}
	}
}
