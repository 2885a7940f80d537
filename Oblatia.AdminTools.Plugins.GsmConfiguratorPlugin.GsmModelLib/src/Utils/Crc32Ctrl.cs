/*
 * Computes the standard reflected CRC-32 (polynomial 0xEDB88320, start value and final XOR
 * 0xFFFFFFFF) one bit at a time, either over the UTF-8 bytes of a string, returned as eight
 * upper-case hex digits, or over a byte array, returned as the number.
 */
using System.Text;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.Utils
{
    public class Crc32Ctrl
    {
        public static string CalculateCrc32Hex(string input)
        {
            uint crc32 = 0xffffffff;
            uint polynomial = 0xedb88320;
            foreach (byte chr in Encoding.UTF8.GetBytes(input))
            {
                crc32 = crc32 ^ chr;
                for (int j = 0; j < 8; j++)
                {
                    // Each pass shifts out the low bit and folds in the polynomial when that bit
                    // was 1, so eight passes consume one byte.
                    if ((crc32 & 1) == 1)
                    {
                        crc32 = ((crc32 >> 1) ^ polynomial);
                    }
                    else
                    {
                        crc32 >>= 1;
                    }
                }
            }
            uint crc = crc32 ^ 0xffffffff;
            return crc.ToString("X8");
        }

        public static uint CalculateCrc32Hex(byte[] data)
        {
            uint crc32 = 0xffffffff;
            uint polynomial = 0xedb88320;
            for (int i = 0; i < data.Length; i++)
            {
                byte datum = data[i];
                crc32 = crc32 ^ datum;
                for (int j = 0; j < 8; j++)
                {
                    if ((crc32 & 0x1) != 0)
                    {
                        crc32 = ((crc32 >> 1) ^ polynomial);
                    }
                    else
                    {
                        crc32 >>= 1;
                    }
                }
            }
            // ~crc32 equals the string overload's XOR with 0xFFFFFFFF, so both overloads give the
            // same CRC for the same bytes.
            return ~crc32;
        }
    }
}
