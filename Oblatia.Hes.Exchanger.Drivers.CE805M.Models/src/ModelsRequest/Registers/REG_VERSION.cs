/*
 * Builds the one-byte request for register 3, holding only the id. The byte array converts
 * implicitly to Memory<byte>.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers
{
    public class REG_VERSION : RegisterAbstract
    {
        public REG_VERSION()
        {
            this.RegisterId = 3;
        }

        public override Memory<byte> ToBytes()
        {
            return new byte[] { RegisterId };
        }
    }
}
