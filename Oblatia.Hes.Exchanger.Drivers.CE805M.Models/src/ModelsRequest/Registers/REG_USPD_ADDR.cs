/*
 * Builds the read request for register 51 as a one-byte frame that holds only the register id.
 * REG_USPD_ADDR_WRITE uses the same id.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers
{
    public class REG_USPD_ADDR : RegisterAbstract
    {
        public REG_USPD_ADDR()
        {
            this.RegisterId = 51;
        }

        public override Memory<byte> ToBytes()
        {
            return new List<byte>
                {
                    RegisterId
                }
                .ToArray();
        }
    }
}
