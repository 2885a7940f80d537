/*
 * Declares the command with Id 0x04, which takes no parameters and inherits its serialization from
 * CommandAbstract.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;

public class CMD_R_TIME : CommandAbstract
{
    public CMD_R_TIME()
    {
        Id = 0x04;
    }
}
