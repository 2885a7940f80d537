using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS
{
    /// <summary>
    /// Holds the server domain name read from the modem.
    /// </summary>
    public class CEAR_DOMAIN_NAME_ANSWER
    {
        /// <summary>
        /// (String[51]) Доменное имя сервера из стека протокола HDLC
        /// </summary>
        public string Answer { get; }

        public CEAR_DOMAIN_NAME_ANSWER(Memory<byte> bytes)
        {
            var answ = bytes.Span;
            // The name field is fixed at 51 bytes. A shorter buffer makes Slice throw.
            Answer = UspdTypeConverter.GetStringUTF8(answ.Slice(0, 51));
        }
    }
}
