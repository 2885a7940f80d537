/*
 * Builds the read request for register 107 as a single byte, the register id alone.
 * CEAR_MWDIS_SNS_TRUNCATE_WRITE sends to the same id with a payload.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers
{
    public class CEAR_MWDIS_SNS_TRUNCATE : RegisterAbstract
    {
        public CEAR_MWDIS_SNS_TRUNCATE()
        {
            this.RegisterId = 107;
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
