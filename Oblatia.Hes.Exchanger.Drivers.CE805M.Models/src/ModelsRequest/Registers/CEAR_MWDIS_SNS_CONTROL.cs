/*
 * Builds the read request for register 108. ToBytes returns a one-byte frame that holds only the
 * register id and no payload. CEAR_MWDIS_SNS_CONTROL_WRITE uses the same id.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers
{
    public class CEAR_MWDIS_SNS_CONTROL : RegisterAbstract
    {
        public CEAR_MWDIS_SNS_CONTROL()
        {
            this.RegisterId = 108;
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
