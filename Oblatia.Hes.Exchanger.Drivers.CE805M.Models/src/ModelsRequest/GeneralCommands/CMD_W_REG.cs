/*
 * Builds the register-write command with id 10. The payload is exactly what the wrapped register
 * serializes itself to, computed each time ToBytes is called.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;


namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;

public class CMD_W_REG : CommandAbstract
{
    public RegisterAbstract Register { get; }

    public CMD_W_REG(RegisterAbstract register)
    {
        // Rejecting null at construction means ToBytes can call the register without checking for
        // null.
        if (register is null) throw new ArgumentNullException();

        Id = 10;
        Register = register;
    }

    public override Memory<byte> ToBytes()
    {
        return Register.ToBytes();
    }
}
