/*
 * Reads the port as an unsigned little-endian 16-bit value from bytes 0 and 1; for example, 50 00
 * gives 80.
 */
using System.Buffers.Binary;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS
{
    public class REG_GPRS_SERVERPORT_ANSWER
    {
        public ushort Answer { get; }

        public REG_GPRS_SERVERPORT_ANSWER(Memory<byte> bytes)
        {
            var span = bytes.Span;
            Answer = BinaryPrimitives.ReadUInt16LittleEndian(span.Slice(0, 2));
        }
    }
}
