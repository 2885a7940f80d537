/*
 * Builds the one-byte request for register 1, holding only the id. The byte array converts
 * implicitly to Memory<byte>.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers
{
    public class REG_DEV_NAME : RegisterAbstract
    {
        public REG_DEV_NAME()
        {
            this.RegisterId = 1;
        }

        public override Memory<byte> ToBytes()
        {
            return new byte[] { RegisterId };
        }
    }
}
