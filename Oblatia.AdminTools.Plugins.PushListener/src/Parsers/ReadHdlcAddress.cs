namespace Oblatia.AdminTools.Plugins.PushListener.Parsers;

/// <summary>
/// Each byte carries 7 address bits above its low bit, and a set low bit marks the last byte. For
/// example, bytes 0x02 and 0x03 give 1 | (1 &lt;&lt; 7) = 129.
/// </summary>
public static class ReadHdlcAddress
{
	/// <summary>
	/// Читает HDLC адрес (client или server) по стандарту:
	/// каждый байт содержит 7 бит данных + бит расширения (LSB).
	/// Адрес может быть из 1, 2 или 4 байт.
	/// </summary>
	/// <param name="data">Буфер данных.</param>
	/// <param name="index">Текущий индекс (будет обновлён после чтения).</param>
	/// <returns>16-битный адрес HDLC.</returns>
	public static ushort ReadAddress(byte[] data, ref int index)
	{
		ushort address = 0;
		int shift = 0;
		bool extended = false;

		// Stops after the byte with the end bit. If the buffer runs out first, it returns the bits
		// read so far with index at data.Length.
		while (!extended && index < data.Length)
		{
			byte b = data[index++];

			// Проверяем LSB — признак конца адреса (extension bit)
			extended = (b & 0x01) == 1;

			// Берём 7 старших бит и сдвигаем их на текущую позицию
			address |= (ushort)((b >> 1) << shift);

			// Смещаем на 7 бит
			shift += 7;
		}

		return address;
	}
}
