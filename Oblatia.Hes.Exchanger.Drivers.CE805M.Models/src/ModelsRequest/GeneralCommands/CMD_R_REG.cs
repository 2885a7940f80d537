/*
 * Builds the register read command with Id 0x09. Its payload is whatever the given register's
 * ToBytes returns, such as the single id byte of CEAR_ACC_GRPS_MSR_KINDS.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;

public class CMD_R_REG : CommandAbstract
{
    public RegisterAbstract register { get; }

    public CMD_R_REG(RegisterAbstract register)
    {
        Id = 0x09;
        this.register = register;
    }

    public override Memory<byte> ToBytes()
    {
        return register.ToBytes();
    }
}
