/*
 * Builds the read request for register 25 as a one-byte frame that holds only the register id.
 * CEAR_REL_ST_RD_ARC_WRITE uses the same id.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers
{
    public class CEAR_REL_ST_RD_ARC : RegisterAbstract
    {
        public CEAR_REL_ST_RD_ARC()
        {
            this.RegisterId = 25;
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
