/*
 * Declares the command with Id 0x45, which takes no parameters and inherits its serialization from
 * CommandAbstract.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;

public class CEAC_R_CONFIG_SUMMARY : CommandAbstract
{
    public CEAC_R_CONFIG_SUMMARY()
    {
        Id = 0x45;
    }
}
