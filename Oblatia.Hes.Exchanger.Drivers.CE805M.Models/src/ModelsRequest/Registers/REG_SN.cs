/*
 * Builds the one-byte request for register 2, holding only the id. The byte array converts
 * implicitly to Memory<byte>.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers
{
    public class REG_SN : RegisterAbstract
    {
        public REG_SN()
        {
            this.RegisterId = 2;
        }

        public override Memory<byte> ToBytes()
        {
            return new byte[] { RegisterId };
        }
    }
}
