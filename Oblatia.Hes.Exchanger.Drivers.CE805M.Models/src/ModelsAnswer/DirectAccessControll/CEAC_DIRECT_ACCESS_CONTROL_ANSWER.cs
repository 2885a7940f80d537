/*
 * Decodes a direct-access-control reply from a byte buffer: byte 0 selects the action, and only a
 * non-Close reply goes on to carry a slave interface byte and two 16-bit fields.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.DirectAccessControll;

public class CEAC_DIRECT_ACCESS_CONTROL_ANSWER
{
    public CEAC_DIRECT_ACCESS_CONTROL_ANSWER(Memory<byte> buff)
    {
        Action = (InterfaceAction)buff.Span[0];
        // A Close reply stops here, so SlaveInterface, Timeout and ByteToByteInterval keep their
        // default zero values and a one-byte buffer is enough.
        if (Action == InterfaceAction.Close) return;
        SlaveInterface = (SlaveInterfaceType)buff.Span[1];
        // BitConverter reads in the machine's byte order, and the slice fails if the buffer is
        // shorter than six bytes.
        Timeout = BitConverter.ToUInt16(buff.Span.Slice(2, 2));
        ByteToByteInterval = BitConverter.ToUInt16(buff.Span.Slice(4, 2));
    }

    public ushort ByteToByteInterval { get; }
    
    public ushort AwaitingTime { get; }

    public SlaveInterfaceType SlaveInterface { get; }

    public ushort Timeout { get; }

    public InterfaceAction Action { get; }
}
