/*
 * Declares the logout command with Id 0x03, which takes no parameters and inherits its
 * serialization from CommandAbstract.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;

public class CMD_LOGOUT : CommandAbstract
{
    public CMD_LOGOUT()
    {
        Id = 0x03;
    }
}
