/*
 * Exposes the first reply byte unchanged as Answer; any later bytes are ignored.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS
{
    public class REG_GPRS_SIM_CHG_MAX_TRIES_ANSWER
    {
        public byte Answer { get; }

        public REG_GPRS_SIM_CHG_MAX_TRIES_ANSWER(Memory<byte> bytes)
        {
            var span = bytes.Span;
            Answer = span[0];
        }
    }
}
