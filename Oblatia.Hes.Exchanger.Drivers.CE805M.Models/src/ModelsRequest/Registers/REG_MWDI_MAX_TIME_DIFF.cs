/*
 * Builds the read request for register 135 as a one-byte frame that holds only the register id.
 * REG_MWDI_MAX_TIME_DIFF_WRITE uses the same id.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers
{
    public class REG_MWDI_MAX_TIME_DIFF : RegisterAbstract
    {
        public REG_MWDI_MAX_TIME_DIFF()
        {
            this.RegisterId = 135;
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
