/*
 * Builds the read request for register 81 as a one-byte frame that holds only the register id.
 * REG_SESSION_TIMEOUT_WRITE uses the same id.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers
{
    public class REG_SESSION_TIMEOUT : RegisterAbstract
    {
        public REG_SESSION_TIMEOUT()
        {
            this.RegisterId = 81;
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
