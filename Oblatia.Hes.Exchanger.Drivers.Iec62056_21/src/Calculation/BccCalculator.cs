namespace Oblatia.Hes.Exchanger.Drivers.Iec62056_21.Calculation
{
    /// <summary>
    /// Калькулятор BCC (Block Check Character)
    /// </summary>
    public static class BccCalculator
    {
        /// <summary>
        /// Вычисление BCC для строки
        /// </summary>
        public static byte CalculateBcc(string data)
        {
            // Null and empty input both give 0, the same as XOR over no bytes.
            if (string.IsNullOrEmpty(data))
                return 0;

            byte bcc = 0;
            foreach (char c in data)
            {
                // The cast keeps only the low 8 bits of each char, so non-ASCII characters
                // contribute a truncated value.
                bcc ^= (byte)c;
            }
            return bcc;
        }

        /// <summary>
        /// Вычисление BCC для байтового массива
        /// </summary>
        public static byte CalculateBcc(byte[] data)
        {
            if (data == null || data.Length == 0)
                return 0;

            byte bcc = 0;
            foreach (byte b in data)
            {
                bcc ^= b;
            }
            return bcc;
        }

        /// <summary>
        /// Вычисление BCC и возврат в hex-формате
        /// </summary>
        public static string CalculateBccHex(string data)
        {
            // Two uppercase hex digits, e.g. 10 becomes "0A".
            return CalculateBcc(data).ToString("X2");
        }

        /// <summary>
        /// This is an additive checksum, not XOR: the sum wraps modulo 256, e.g. 0xF0 + 0x20 gives
        /// 0x10.
        /// </summary>
        public static byte OblatiaBcc(byte[] data)
        {
            if (data == null || data.Length == 0)
                return 0;

            byte bcc = 0;
            foreach (byte b in data)
            {
                bcc += b;
            }
            return bcc;
        }
    }
}
