/*
 * Holds the five parameters of a CRC-32 variant; they are set only in the constructor, so a model
 * cannot change once built.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Iec62056_21.Crc32
{
    public class Crc32Model
    {
        public uint Polynomial { get; private set; }
        public uint Initial { get; private set; }
        public uint FinalXor { get; private set; }

        /// <summary>
        /// InputReflected reverses each byte before it enters the register; ResultReflected
        /// reverses the whole register before the final XOR.
        /// </summary>
        public bool InputReflected { get; private set; }
        public bool ResultReflected { get; private set; }

        public Crc32Model(uint polynomial, uint initialVal, uint finalXorVal, bool inputReflected, bool resultReflected)
        {
            Polynomial = polynomial;
            Initial = initialVal;
            FinalXor = finalXorVal;

            InputReflected = inputReflected;
            ResultReflected = resultReflected;
        }

    }
}
