/*
 * Computes a 16-bit CRC over a byte array, feeding bits least-significant first and inverting the
 * final register.
 */
namespace Oblatia.AdminTools.Plugins.PushListener.Models;

public class Crc16IbmSdldc
{
	private const ushort Polynomial = 0x8408;   // 1000 0100 0000 1000b
	private const ushort InitialValue = 0xFFFF;
	private const ushort XorOut = 0xFFFF;

	public static ushort Compute(byte[] data)
	{
		ushort crc = InitialValue;

		foreach (byte b in data)
		{
			crc ^= b;

			for (int i = 0; i < 8; i++)
			{
				if ((crc & 0x0001) != 0)
					crc = (ushort)((crc >> 1) ^ Polynomial);
				else
					crc >>= 1;
			}
		}

		// Empty input returns 0, since 0xFFFF XOR 0xFFFF is zero.
		return (ushort)(crc ^ XorOut);
	}
}
