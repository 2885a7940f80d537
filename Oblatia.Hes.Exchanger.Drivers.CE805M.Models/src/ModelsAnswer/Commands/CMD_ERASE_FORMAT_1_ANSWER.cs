/*
 * Reads the erase option from byte 0, casting through sbyte so that 0xFF becomes -1 before
 * conversion to EraseOption.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Commands
{
    public class CMD_ERASE_FORMAT_1_ANSWER
    {
        public EraseOption EraseOption { get; }
        public CMD_ERASE_FORMAT_1_ANSWER(Memory<byte> bytes) {
            EraseOption = (EraseOption)(sbyte)bytes.Span[0];           
        }
    }
}
