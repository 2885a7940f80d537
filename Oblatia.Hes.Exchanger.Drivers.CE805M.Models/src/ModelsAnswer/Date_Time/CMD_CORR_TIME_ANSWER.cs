/*
 * Reads byte 0 as a signed correction offset, so 0xFE gives -2 and 0x05 gives 5.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Date_Time
{
    public class CMD_CORR_TIME_ANSWER
    {
        public sbyte CorrectionOffest { get; }
        public CMD_CORR_TIME_ANSWER(Memory<byte> bytes) {
            CorrectionOffest = (sbyte)bytes.Span[0];
        }
    }
}
