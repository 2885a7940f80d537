/*
 * Declares the command with Id 0x3F, which takes no parameters and inherits its serialization from
 * CommandAbstract.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;

public class CEAC_R_CONFIG_HASHES : CommandAbstract
{
    public CEAC_R_CONFIG_HASHES()
    {
        Id = 0x3F;
    }
}
