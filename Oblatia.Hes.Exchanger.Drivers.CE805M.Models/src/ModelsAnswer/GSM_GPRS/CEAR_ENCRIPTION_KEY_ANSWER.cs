/*
 * Reads a fixed 17-byte field from the start of the reply and turns it into a string through the
 * helper's UTF-8 decoding.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS
{
    public class CEAR_ENCRIPTION_KEY_ANSWER
    {
        public string Answer { get; }

        public CEAR_ENCRIPTION_KEY_ANSWER(Memory<byte> bytes)
        {
            var answ = bytes.Span;
            Answer = UspdTypeConverter.GetStringUTF8(answ.Slice(0, 17));
        }
    }
}
