/*
 * Wraps a reply whose only content is its first byte, exposed unchanged as Answer; any further
 * bytes are ignored.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS
{
    public class CEAR_INTER_BETW_CONN_ATT_ANSWER
    {
        public byte Answer { get; }

        public CEAR_INTER_BETW_CONN_ATT_ANSWER(Memory<byte> bytes)
        {
            var span = bytes.Span;
            Answer = span[0];
        }
    }
}
