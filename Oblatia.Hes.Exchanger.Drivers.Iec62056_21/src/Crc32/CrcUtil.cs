/*
 * Bit-reversal helpers for Crc32Calculator: Reflect8 mirrors the bits of a byte and Reflect32
 * those of a uint.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Iec62056_21.Crc32
{
    public class CrcUtil
    {
        public static byte Reflect8(byte val)
        {
            byte n = 0;
            for (int i = 0; i < 8; i++)
            {

                // Bit i moves to bit 7 - i, so 0x01 becomes 0x80 and 0x0F becomes 0xF0.
                if ((val & (1 << i)) != 0) n |= (byte)(1 << (7 - i));
            }

            return n;
        }

        public static uint Reflect32(uint val)
        {
            uint n = 0;
            for (int i = 0; i < 32; i++)
            {

                if ((val & (1 << i)) != 0) n |= (uint)(1 << (31 - i));
            }

            return n;
        }
    }
}
