/*
 * Builds the read request for register 202 as a one-byte frame that holds only the register id.
 * CEAR_SSH_CLIENT_PARAMS_WRITE uses the same id.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers
{
    public class CEAR_SSH_CLIENT_PARAMS : RegisterAbstract
    {
        public CEAR_SSH_CLIENT_PARAMS()
        {
            this.RegisterId = 202;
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
