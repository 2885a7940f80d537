/*
 * Decodes the same way as the first format: byte 0 is read as signed, so values 128–255 map to
 * negative EraseOption numbers.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Commands
{
    public class CMD_ERASE_FORMAT_2_ANSWER
    {
        public EraseOption EraseOption { get; }
        public CMD_ERASE_FORMAT_2_ANSWER(Memory<byte> bytes) {
            var span = bytes.Span;
            EraseOption = (EraseOption)(sbyte)span[0];           
        }
    }
}
