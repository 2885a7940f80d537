/*
 * Builds the read request for register 29 as a one-byte frame that holds only the register id.
 * CEAR_RD_TOT_ARC_WRITE uses the same id.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers
{
    public class CEAR_RD_TOT_ARC : RegisterAbstract
    {
        public CEAR_RD_TOT_ARC()
        {
            this.RegisterId = 29;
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
