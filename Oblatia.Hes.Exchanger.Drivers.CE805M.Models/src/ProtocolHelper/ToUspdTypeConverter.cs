// ReSharper disable CheckNamespace
namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;

public static class ToUspdTypeConverter
{
    /// <summary>
    /// Counts whole seconds since USPD_BEGIN_DATE and returns that uint as 4 bytes in machine
    /// order; one day after the base gives 86400.
    /// </summary>
    public static byte[] GetDT32Byte(DateTime time) =>
        BitConverter.GetBytes((uint)((time - UspdTypeConverter.USPD_BEGIN_DATE).Ticks / TimeSpan.TicksPerSecond));

    public static byte[] GetBytesCP1251(this string text) => UspdTypeConverter.Cp1251.GetBytes(text);

    /// <summary>
    /// Always returns exactly size bytes, padded with zeros or truncated, and closingByte keeps the
    /// last byte for a zero. "ABC" at size 5 gives 41 42 43 00 00, and "ABCDEF" at size 4 with
    /// closingByte gives 41 42 43 00.
    /// </summary>
    public static byte[] ToFixedAsciiZ(this string? value, int size, bool closingByte = false)
    {
        if (size <= 0) return [];
        var buffer = new byte[size];
        if (string.IsNullOrEmpty(value)) return buffer;
        var src = System.Text.Encoding.ASCII.GetBytes(value);
        var maxData = closingByte ? size - 1 : size;
        var copyLen = Math.Min(src.Length, maxData);
        Array.Copy(src, buffer, copyLen);
        if (closingByte) buffer[copyLen] = 0;
        return buffer;
    }

    /// <summary>
    /// From high bits to low, the layout is year offset 26–31, day 21–25, hour 16–20, month 12–15,
    /// minute 6–11 and second 0–5. Years before 2000 wrap to a large uint and are rejected as well.
    /// Year offset 24, month 3, day 15, hour 10, minute 20 and second 30 pack to 0x61EA351E.
    /// </summary>
    public static byte[] GetDTP32Uint(DateTime date)
    {
        const uint z = 0;
        var yy = (uint)(date.Year - 2000);
        var mm = (uint)date.Month;
        var dd = (uint)date.Day;
        var hh = (uint)date.Hour;
        var mi = (uint)date.Minute;
        var se = (uint)date.Second;

        if (yy > 63)
            throw new ArgumentOutOfRangeException("year",
                "Год должен быть в диапазоне 2000-2063");

        var packed = z |
                     ((yy & 0x3F) << 26) |
                     ((dd & 0x1F) << 21) |
                     ((hh & 0x1F) << 16) |
                     ((mm & 0x0F) << 12) |
                     ((mi & 0x3F) << 6) |
                     (se & 0x3F);

        return BitConverter.GetBytes(packed);
    }
}
