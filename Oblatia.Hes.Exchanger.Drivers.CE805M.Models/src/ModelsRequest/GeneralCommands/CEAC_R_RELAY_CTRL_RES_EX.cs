/*
 * Builds the command with Id 0x37, whose ToBytes explicitly returns an empty payload.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;

public class CEAC_R_RELAY_CTRL_RES_EX : CommandAbstract
{
    public CEAC_R_RELAY_CTRL_RES_EX()
    {
        Id = 0x37;
    }

    public override Memory<byte> ToBytes()
    {
        return Array.Empty<byte>();
    }
}
