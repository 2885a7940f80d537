/*
 * Decodes a CSD parameter reply into Answer, choosing the decoding by the type argument T: ushort
 * reads two little-endian bytes, while bool, byte and enum types read only the first byte. Any
 * other T leaves Answer at its default.
 */
using System.Buffers.Binary;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS
{
    public class CEAR_CSD_PARS_ANSWER<T>
    {
        public T Answer { get; }

        public CEAR_CSD_PARS_ANSWER(Memory<byte> bytes)
        {
            var answ = bytes.Span;
            if (typeof(T) == typeof(ushort))
            {
                Answer = (T)(object)BinaryPrimitives.ReadUInt16LittleEndian(answ.Slice(0, 2));
            }
            else if (typeof(T) == typeof(bool))
            {
                // Any nonzero byte gives true.
                Answer = (T)(object)Convert.ToBoolean(answ[0]);
            }
            else if (typeof(T) == typeof(byte))
            {
                Answer = (T)(object)answ[0];
            }
            else if (typeof(T).IsEnum)
            {
                Answer = (T)Enum.ToObject(typeof(T), answ[0]);
            }
        }
    }
}
