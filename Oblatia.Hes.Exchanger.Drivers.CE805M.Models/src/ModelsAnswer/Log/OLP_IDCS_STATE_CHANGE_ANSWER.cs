/*
 * Decodes an input state change: byte 0 gives the channel number and bit 8 the new state.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log;

public class OLP_IDCS_STATE_CHANGE_ANSWER : LogRecord
{
    public OLP_IDCS_STATE_CHANGE_ANSWER(Memory<byte> bytes) : base(bytes)
    {
    }

    public byte IDCSChannelNumber 
                    => (byte)Flags;

    public bool IDSCState 
                    => (Flags & 0x100) != 0;
}
