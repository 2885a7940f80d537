/*
 * Computes a 32-bit CRC bit by bit, top bit first, taking the polynomial, start value, reflection
 * flags and final XOR from the Crc32Model given to the constructor.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Iec62056_21.Crc32
{
    public class Crc32Calculator
    {
        private Crc32Model crcModel;

        private readonly uint TOPBIT_MASK = 0X80000000;

        public Crc32Calculator(Crc32Model model)
        {
            crcModel = model;
        }

        /// <summary>
        /// Compute CRC32
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public uint Compute_Simple(byte[] bytes)
        {
            uint crc = crcModel.Initial;

            foreach (byte b in bytes)
            {
                byte valByte = crcModel.InputReflected ? CrcUtil.Reflect8(b) : b;
                // Each input byte, reversed first when the model asks for it, is XORed into the
                // top eight bits of the register before its eight shift steps.
                crc ^= ((uint)valByte) << 24;

                for (int i = 0; i < 8; i++)
                {
                    if ((crc & TOPBIT_MASK) != 0)
                    {
                        crc = (crc << 1) ^ crcModel.Polynomial;
                    }
                    else
                    {
                        crc <<= 1;
                    }
                }
            }

            // The register is reversed before the final XOR, so FinalXor applies to the reversed
            // value.
            crc = crcModel.ResultReflected ? CrcUtil.Reflect32(crc) : crc;
            return crc ^ crcModel.FinalXor;

        }



    }
}
