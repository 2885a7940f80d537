/*
 * Builds the read request for register 48 as a one-byte frame that holds only the register id.
 * REG_OBJECT_ID_WRITE uses the same id.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers
{
    public class REG_OBJECT_ID : RegisterAbstract
    {
        public REG_OBJECT_ID()
        {
            this.RegisterId = 48;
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
