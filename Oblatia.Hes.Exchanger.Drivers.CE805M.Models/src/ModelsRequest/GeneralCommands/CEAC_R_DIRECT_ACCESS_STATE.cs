/*
 * Declares the command with Id 0x33, which takes no parameters and inherits its serialization from
 * CommandAbstract.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;

public class CEAC_R_DIRECT_ACCESS_STATE : CommandAbstract
{
    public CEAC_R_DIRECT_ACCESS_STATE()
    {
        Id = 0x33;
    }
}
