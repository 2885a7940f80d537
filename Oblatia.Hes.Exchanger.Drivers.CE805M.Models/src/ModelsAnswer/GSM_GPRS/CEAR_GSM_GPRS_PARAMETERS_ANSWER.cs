/*
 * Decodes a GSM/GPRS parameter reply into Answer, choosing the decoding by the type argument T:
 * ushort reads the first two bytes little-endian, and enum types read the first byte. Any other T
 * leaves Answer at its default.
 */
using System.Buffers.Binary;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_GSM_GPRS_PARAMETERS;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS
{
    public class CEAR_GSM_GPRS_PARAMETERS_ANSWER<T>
    {
        public T Answer { get; }

        public CEAR_GSM_GPRS_PARAMETERS_ANSWER(Memory<byte> bytes, ParameterCode? code = null)
        {
            var answ = bytes.Span;

            if (typeof(T) == typeof(ushort))
            {
                // For example, bytes 10 27 give 0x2710, which is 10000.
                Answer = (T)(object)BinaryPrimitives.ReadUInt16LittleEndian(answ.Slice(0, 2));
            }
            else if (typeof(T).IsEnum)
            {
                Answer = (T)Enum.ToObject(typeof(T), answ[0]);
            }
        }
    }
}
