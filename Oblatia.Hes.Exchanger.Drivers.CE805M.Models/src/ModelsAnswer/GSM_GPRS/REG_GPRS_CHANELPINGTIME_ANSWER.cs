/*
 * Reads the first two reply bytes as an unsigned little-endian 16-bit value; for example, 2C 01
 * gives 300.
 */
using System.Buffers.Binary;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS
{
    public class REG_GPRS_CHANELPINGTIME_ANSWER
    {
        public ushort Answer { get; }

        public REG_GPRS_CHANELPINGTIME_ANSWER(Memory<byte> bytes)
        {
            var span = bytes.Span;
            Answer = BinaryPrimitives.ReadUInt16LittleEndian(span.Slice(0, 2));
        }
    }
}
