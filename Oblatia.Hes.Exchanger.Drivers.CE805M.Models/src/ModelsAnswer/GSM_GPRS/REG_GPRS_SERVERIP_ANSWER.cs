/*
 * Builds an IPv4 address from the first four reply bytes in buffer order, so the first byte
 * becomes the first octet.
 */
using System.Net;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS
{
    public class REG_GPRS_SERVERIP_ANSWER
    {
        public IPAddress Answer { get; }

        public REG_GPRS_SERVERIP_ANSWER(Memory<byte> bytes)
        {
            var span = bytes.Span;
            Answer = new IPAddress(span.Slice(0, 4).ToArray());
        }
    }
}
