/*
 * Decodes a six-byte direct-access status reply. Byte 0 is the state, and byte 1 carries the
 * master interface in its low nibble and the slave interface in its high nibble. Bytes 2–3 hold
 * the timeout and bytes 4–5 the byte-to-byte interval, both in host byte order.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.DirectAccessControll
{
    public class CEAC_R_DIRECT_ACCESS_STATE_ANSWER
    {
        public CEAC_R_DIRECT_ACCESS_STATE_ANSWER(Memory<byte> buff)
        {
            State = (InterfaceState)buff.Span[0];
            MasterInterface = (MasterInterfaceType)(buff.Span[1] & 0x0F);
            SlaveInterface = (SlaveInterfaceType)(buff.Span[1] >> 4);
            Timeout = BitConverter.ToUInt16(buff.Span.Slice(2, 2));
            ByteToByteInterval = BitConverter.ToUInt16(buff.Span.Slice(4, 2));
        }

        public InterfaceState State { get; }
        public MasterInterfaceType MasterInterface { get; }
        public SlaveInterfaceType SlaveInterface { get; }
        public ushort Timeout { get; }
        public ushort ByteToByteInterval { get; }
    }
}
