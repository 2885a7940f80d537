/*
 * Reads bytes 0 and 1 as an unsigned little-endian 16-bit value; for example, E8 03 yields 1000,
 * and fewer than two bytes throws.
 */
using System.Buffers.Binary;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS
{
    public class REG_GPRS_SERVCMDTIMEOUT_ANSWER
    {
        public ushort Answer { get; }

        public REG_GPRS_SERVCMDTIMEOUT_ANSWER(Memory<byte> bytes)
        {
            var span = bytes.Span;
            Answer = BinaryPrimitives.ReadUInt16LittleEndian(span.Slice(0, 2));
        }
    }
}
