/*
 * Describes register 0xB8 for reading. Its serialized form is the single register id byte, which
 * is what CMD_R_REG sends.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_ACC_GRPS_MSR_KINDS;

public class CEAR_ACC_GRPS_MSR_KINDS : RegisterAbstract
{
    public CEAR_ACC_GRPS_MSR_KINDS()
    {
        RegisterId = 0xB8;
    }

    public override Memory<byte> ToBytes()
    {
        return new byte[] { RegisterId };
    }
}
