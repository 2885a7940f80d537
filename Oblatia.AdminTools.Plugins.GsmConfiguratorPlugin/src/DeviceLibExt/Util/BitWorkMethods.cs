using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Util
{
    static class BitWorkMethods
    {
        /// <summary>
        /// Устанавливает указанный бит числа в 1.
        /// </summary>
        /// <param name="bitIndex">Номер бита (0-31).</param>
        /// <returns>Новое значение числа.</returns>
        public static int SetBit(this int number, int bitIndex)
        {
            // Создаем маску для требуемого бита. 
            // Левый сдвиг 1 на bitIndex позиций дает маску нужного бита.
            int mask = 1 << bitIndex;

            // Применяем OR, чтобы установить нужный бит
            return number | mask;
        }

        /// <summary>
        /// Clears the frame and then ORs in mask shifted to position. The mask is not trimmed to
        /// length, so wider bits leak into neighbouring bits.
        /// </summary>
        public static uint SetBitFrame(uint source, int position, uint mask, int length = -1)
        {
            // Очищаем текущее состояние
            uint clearedValue = ClearBitRange(source, position, mask, length);

            // Устанавливаем новую маску
            return clearedValue | (mask << position);
        }

        /// <summary>
        /// With length -1, the cleared bits are exactly mask &lt;&lt; position. Otherwise, length
        /// low bits from position are cleared, for example length 4 and position 8 give 0xF00. A
        /// length of 0 clears nothing.
        /// </summary>
        public static uint ClearBitRange(uint source, int position, uint mask, int length = -1)
        {
            uint targetMask;

            if (length == -1)
            {
                targetMask = mask << position;
            }
            else
            {
                // An unsigned shift of an all-ones int gives length ones. For example, 32 - 3
                // leaves 0b111.
                targetMask = (uint)(length > 0 ? ((-1) >>> (32 - length)) << position : 0);
            }

            // Очищаем старые значения
            return source & ~targetMask;
        }

        public static uint GetBitFrame(uint source, int position, int length)
        {
            // Shift binds tighter than &, so this is (source >> position) & low length bits. For
            // example, 0xABCD, position 4, length 8 gives 0xBC.
            var data = source >> position & (uint.MaxValue >> 32 - length);

            return data;
        }

        /// <summary>
        /// Yields bit indices in ascending order. For example, 0b1010 gives 1, 3.
        /// </summary>
        public static IEnumerable<int> GetSetBitIndices(uint number)
        {
            for (int i = 0; i < 32; i++) // Для 32-битного беззнакового
            {
                if ((number & (1 << i)) != 0)
                {
                    yield return i;
                }
            }
        }

        public static bool IsBitSet(this int b, int pos)
        {
            return (b & (1 << pos)) != 0;
        }

        public static bool IsBitSet(this byte b, int pos) => IsBitSet((int)b, pos);

        public static bool IsBitSet(this ushort b, int pos) => IsBitSet((int)b, pos);
    }
}
