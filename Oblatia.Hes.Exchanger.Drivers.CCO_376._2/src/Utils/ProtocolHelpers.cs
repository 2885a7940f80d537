using System.Text;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;

/// <summary>
/// Предоставляет методы-расширения для упрощения работы с протоколом
/// </summary>
public static class ProtocolHelpers
{
    /// <summary>
    /// Преобразовать BCD байт в decimal
    /// </summary>
    /// <param name="bcd"></param>
    /// <returns></returns>
    public static int BcdToInt(this byte bcd)
    {
        // Does not check that the nibbles are valid; 0x1A gives 1*10+10 = 20.
        return ((bcd >> 4) * 10) + (bcd & 0x0F);
    }

    /// <summary>
    /// Преобразует BCD последовательность в строковое представление
    /// </summary>
    /// <param name="data">BCD данные</param>
    /// <param name="reverseBytes">Нужно ли переворачивать байты перед конвертацией</param>
    /// <param name="separator">Эта строка будет вставляться между байтами</param>
    /// <param name="ascii">Интерпретировать байты как ASCII-строку</param>
    /// <returns>Строковое представление</returns>
    public static string BcdToString(this ReadOnlySpan<byte> data, bool reverseBytes = true, string separator = "", bool ascii = false)
    {
        if (data.IsEmpty)
        {
            return string.Empty;
        }

        ReadOnlySpan<byte> bytesToProcess = data;

        if (reverseBytes)
        {
            // The bytes are copied so that the caller's span is never reordered.
            var reversedBytes = data.ToArray();
            Array.Reverse(reversedBytes);
            bytesToProcess = reversedBytes;
        }

        if(ascii)
        {
            // In ASCII mode the separator and the BCD split are ignored.
            return Encoding.ASCII.GetString(bytesToProcess);
        }

        var sb = new StringBuilder(bytesToProcess.Length * (2 + separator.Length));

        for (int i = 0; i < bytesToProcess.Length; i++)
        {
            byte currentByte = bytesToProcess[i];

            // Извлекаем старшую и младшую цифры BCD байта
            int highNibble = (currentByte >> 4) & 0x0F;
            int lowNibble = currentByte & 0x0F;

            // Invalid nibbles are written as their decimal value, so 0x0A gives "010" and the
            // output grows longer than two digits per byte.
            sb.Append(highNibble);
            sb.Append(lowNibble);

            // The separator goes only between bytes, never after the last one.
            if (!string.IsNullOrEmpty(separator) && i < bytesToProcess.Length - 1)
            {
                sb.Append(separator);
            }
        }

        return sb.ToString();
    }

    /// <summary>
    /// Проверяет, что все байты массива являются валидными BCD кодами.
    /// </summary>
    /// <param name="addressBytes"></param>
    /// <returns></returns>
    public static bool IsValidBcd(this ReadOnlySpan<byte> addressBytes)
    {
        foreach (byte currentByte in addressBytes)
        {
            int highNibble = (currentByte >> 4) & 0x0F;
            int lowNibble = currentByte & 0x0F;

            if (highNibble > 9 || lowNibble > 9)
            {
                return false;
            }
        }
        return true;
    }


    /// <summary>
    /// Преобразует массив байтов из порядка "младшие байты первыми" в hex-строку "старший байт первый".
    /// </summary>
    /// <param name="lowFirstBytes">Массив байтов, где первый элемент - младший байт.</param>
    /// <returns>Строковое представление hex-значения, начиная со старшего байта.</returns>
    public static string ToHexMsbFromLowFirst(this ReadOnlySpan<byte> lowFirstBytes)
    {
        int length = lowFirstBytes.Length;
        byte[] msbBytes = new byte[length];

        for (int i = 0; i < length; i++)
        {
            // Старший байт = последний байт массива без инвертирования
            int j = length - 1 - i;
            msbBytes[i] = lowFirstBytes[j];
        }
      
        StringBuilder sb = new StringBuilder(length * 2);
        foreach (byte b in msbBytes)
            sb.Append(b.ToString("X2"));
        return sb.ToString();

    }
}
