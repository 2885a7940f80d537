/*
 * Decodes a substitution record: byte 0 is the meter condition and bits 8–23 the meter number.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log;

public class OLP_MWDI_SUBST_ANSWER : LogRecord
{
    public OLP_MWDI_SUBST_ANSWER(Memory<byte> bytes) : base(bytes)
    {
    }

    public MeterOperationCondition MeterOperationCondition 
                    => (MeterOperationCondition)(byte)Flags;
    public ushort MeterNumber 
                    => (ushort)(Flags >> 8);
}
