/*
 * Exposes the first reply byte unchanged as Answer; a zero-length buffer throws on indexing.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS
{
    public class REG_GPRS_SERVCMDREREQUEST_ANSWER
    {
        public byte Answer { get; }

        public REG_GPRS_SERVCMDREREQUEST_ANSWER(Memory<byte> bytes)
        {
            var span = bytes.Span;
            Answer = span[0];
        }
    }
}
