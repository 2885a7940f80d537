// ReSharper disable CheckNamespace
using System.Text;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;

public static class UspdTypeConverter
{
    /// <summary>
    /// Base instant for DT32 values: GetDT32Date adds seconds to it, and
    /// ToUspdTypeConverter.GetDT32Byte counts seconds from it.
    /// </summary>
    public static readonly DateTime USPD_BEGIN_DATE = new(2001, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    /// <summary>
    /// On .NET Core and later, code page 1251 is available only after the code-pages encoding
    /// provider is registered; without it this initializer throws and the class fails to load.
    /// </summary>
    public static readonly Encoding Cp1251 = Encoding.GetEncoding(1251);

    /// <summary>
    /// Strips zero bytes from both ends only, so zeros in the middle remain in the decoded text.
    /// </summary>
    public static string TrimZeroStartEndString(Memory<byte> buff)
    {
        var text = buff.Trim((byte)0x00);
        return Encoding.UTF8.GetString(text.ToArray());
    }

    // 32-битная дата-время
    public static DateTime GetDT32Date(Span<byte> buff, TimeSpan timeZoneOffset = default)
    {
        // Reads the first four bytes in machine order and throws if the span is shorter; any bytes
        // after them are ignored.
        var returnDate = BitConverter.ToUInt32(buff.ToArray());
        
        var dateTime = USPD_BEGIN_DATE.AddSeconds(returnDate);

        // The offset shifts the clock value, while the Kind stays Utc.
        return dateTime.Add(timeZoneOffset);
    }

    // 32-битная дата без часового пояса
    public static DateTime GetDTP32Date(uint packed)
    {
        // Unpacks the layout that ToUspdTypeConverter.GetDTP32Uint writes, with years limited to
        // 2000–2063; a zero word fails the month check.
        var seconds = (int)(packed & 0x3F);
        var minutes = (int)((packed >> 6) & 0x3F);
        var month = (int)((packed >> 12) & 0x0F);
        var day = (int)((packed >> 21) & 0x1F);
        var hours = (int)((packed >> 16) & 0x1F);
        var year = (int)((packed >> 26) & 0x3F);

        var fullYear = 2000 + year;

        if (month is < 1 or > 12)
            throw new ArgumentOutOfRangeException(nameof(month), $"Некорректный месяц: {month}");
        if (day is < 1 or > 31)
            throw new ArgumentOutOfRangeException(nameof(day), $"Некорректный день: {day}");
        if (hours > 23)
            throw new ArgumentOutOfRangeException(nameof(hours), $"Некорректный час: {hours}");
        if (minutes > 59)
            throw new ArgumentOutOfRangeException(nameof(minutes), $"Некорректные минуты: {minutes}");
        if (seconds > 59)
            throw new ArgumentOutOfRangeException(nameof(seconds), $"Некорректные секунды: {seconds}");

        // The field checks let through combinations such as 31 February; the DateTime constructor
        // rejects those, and the error is rethrown with every field listed.
        try
        {
            return new DateTime(
                fullYear,
                month,
                day,
                hours,
                minutes,
                seconds,
                DateTimeKind.Utc
            );
        }
        catch (ArgumentOutOfRangeException ex)
        {
            throw new ArgumentException(
                $"Некорректная дата:" +
                $" год={fullYear}," +
                $" месяц={month}," +
                $" день={day}, " +
                $" часы={hours}," +
                $" минуты={minutes}," +
                $" секунды={seconds}",
                ex);
        }
    }

    public static string GetStringCP1251(Span<byte> buff)
    {
        // Decodes the whole span, zeros included, unlike the UTF-8 helpers.
        return Cp1251.GetString(buff);
    }
    
    public static string GetStringUTF8(Span<byte> buff)
    {
        var text = buff.Trim((byte)0x00);
        return Encoding.UTF8.GetString(text.ToArray());
    }
    
    public static string GetStringUTF16(ReadOnlySpan<byte> buff)
    {
        // Clears the low bit to drop an odd trailing byte, then keeps the text up to the first NUL
        // character, so 41 00 42 00 43 gives "AB".
        var length = buff.Length & ~1;
        buff = buff[..length];
        
        return Encoding.Unicode
            .GetString(buff)
            .Split('\0')[0];
    }
    
    /// <summary>
    /// Each zero byte closes a segment, so 41 00 00 42 gives [41], [], [42]. A trailing zero adds
    /// no empty final segment, and empty input gives an empty array.
    /// </summary>
    public static byte[][] SplitByNullByte(Memory<byte> bytes)
    {
        var answer = new List<byte[]>();
        var temp = new List<byte>();
        
        foreach (var b in bytes.Span)
        {
            if (b == 0x00)
            {
                answer.Add(temp.ToArray());
                temp.Clear();
            }
            else
            {
                temp.Add(b);
            }
        }

        if (temp.Count > 0)
            answer.Add(temp.ToArray());
     
        return answer.ToArray();
    }
}
