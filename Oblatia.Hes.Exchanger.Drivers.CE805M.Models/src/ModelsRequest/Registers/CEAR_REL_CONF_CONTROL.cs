/*
 * Builds the read request for register 26 as a one-byte frame that holds only the register id.
 * CEAR_REL_CONF_CONTROL_WRITE uses the same id.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers
{
    public class CEAR_REL_CONF_CONTROL : RegisterAbstract
    {
        public CEAR_REL_CONF_CONTROL()
        {
            this.RegisterId = 26;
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
