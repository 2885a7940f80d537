/*
 * Builds the one-byte request for register 50, holding only the register id and no payload.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers
{
    public class REG_USPD_ID : RegisterAbstract
    {
        public REG_USPD_ID()
        {
            this.RegisterId = 50;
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
