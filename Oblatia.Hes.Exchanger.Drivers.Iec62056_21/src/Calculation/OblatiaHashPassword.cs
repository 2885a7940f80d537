/*
 * Computes a meter password hash as a CRC32 over the password's ASCII bytes, seeded with a
 * caller-supplied 32-bit initial value. The constructor sets up a CRC32 model with polynomial
 * 0x04C11DB7, zero final XOR and both flags true, bit-reflecting the initial value first.
 * GenerateInitValue makes a random seed as eight uppercase hex digits.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Oblatia.Hes.Exchanger.Drivers.Iec62056_21.Crc32;

namespace Oblatia.Hes.Exchanger.Drivers.Iec62056_21.Calculation
{
    /// <summary>
    /// CRC32 калькулятор хэша пароля
    /// </summary>
    public class OblatiaHashPassword : Crc32.Crc32Model
    {
        public OblatiaHashPassword(   uint initialVal)
            : base(0x04C11DB7,
                CrcUtil.Reflect32(initialVal),
                0x00000000, true, true)
        { }


        /// <summary>
        /// Генерация случайного uint в шестнадцатеричуой последовательности
        /// </summary>
        /// <returns></returns>
        public static string GenerateInitValue()
        {
            // Each half is 0..65535 because the upper bound is exclusive. For example, 0xABCD and
            // 0x1234 give 0xABCD1234; the cast to uint keeps all bits even when the int shift goes
            // negative.
            var uintInitValue = (uint)(RandomNumberGenerator.GetInt32(0, 65536) << 16 | RandomNumberGenerator.GetInt32(0, 65536));
            return uintInitValue.ToString("X8");
        }

        /// <summary>
        /// Расчет хэш-кода пароля присоединения к электросчетчику
        /// </summary>
        /// <param name="meterPassword">Пароль</param>
        /// <param name="uintInitValue">Начальное значение CRC32</param>
        /// <returns></returns>
        public static string CalculateHashPassword(string meterPassword, uint uintInitValue)
        {
            if (string.IsNullOrEmpty(meterPassword))
                throw new ArgumentException("Пароль не может быть пустым", nameof(meterPassword));

            var crc32 = new Crc32Calculator(new OblatiaHashPassword(uintInitValue));

            var hash = crc32.Compute_Simple(Encoding.ASCII.GetBytes(meterPassword));

            // Zero-padded lowercase, unlike GenerateInitValue's uppercase output.
            return hash.ToString("x8");
        }
    }
}
