/*
 * Decodes the same six-byte status layout as CEAC_R_DIRECT_ACCESS_STATE_ANSWER, but into settable
 * properties inherited from DirectAccessBase, so bytes 2–3 overwrite the base default timeout of
 * 30. Unlike DirectAccessControl, it splits byte 1 into nibbles, so 0x21 gives master 1 and slave
 * 2.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.DirectAccessControll
{
    public class DirectAccessState : DirectAccessBase
    {
        public DirectAccessState(Memory<byte> buff)
        {
            State = (InterfaceState)buff.Span[0];
            MasterInterface = (MasterInterfaceType)(buff.Span[1] & 0x0F);
            SlaveInterface = (SlaveInterfaceType)(buff.Span[1] >> 4);
            Timeout = BitConverter.ToUInt16(buff.Span.Slice(2, 2));
            ByteToByteInterval = BitConverter.ToUInt16(buff.Span.Slice(4, 2));
        }

        public MasterInterfaceType MasterInterface { get; set; }
        public InterfaceState State { get; set; }       

        /// <summary>
        /// Prepends State and MasterInterface to the same lines the base ToString prints.
        /// </summary>
        public override string ToString()
        {
            return
                $"{nameof(State)}: {State} " + "\r\n" +
                $"{nameof(MasterInterface)}: {MasterInterface}" + "\r\n" +
                $"{nameof(SlaveInterface)}: {SlaveInterface} \r\n" +
                $"{nameof(Timeout)}: {Timeout} \r\n" +
                $"{nameof(ByteToByteInterval)}: {ByteToByteInterval} \r\n";
        }
    }
}
