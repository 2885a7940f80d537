/*
 * Builds an IPv4 address from the first four bytes in reversed order, so the fourth buffer byte
 * becomes the first octet.
 */
using System.Net;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS
{
    public class REG_GPRS_SYSTEMADDR_ANSWER
    {
        public IPAddress Answer { get; }

        public REG_GPRS_SYSTEMADDR_ANSWER(Memory<byte> bytes)
        {
            var span = bytes.Span;
            byte[] b = span.Slice(0, 4).ToArray();
            // The reversal acts on the copy made by ToArray, leaving the caller's buffer
            // unchanged.
            Array.Reverse(b);
            Answer = new IPAddress(b);
        }
    }
}
