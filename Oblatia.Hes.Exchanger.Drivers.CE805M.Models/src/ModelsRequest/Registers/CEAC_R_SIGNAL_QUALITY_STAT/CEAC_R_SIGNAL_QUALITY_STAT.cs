/*
 * Builds the command with Id 0x4D, which takes no parameters; its ToBytes explicitly returns an
 * empty payload.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAC_R_SIGNAL_QUALITY_STAT;

public class CEAC_R_SIGNAL_QUALITY_STAT : CommandAbstract
{
    public CEAC_R_SIGNAL_QUALITY_STAT()
    {
        Id = 0x4D;
    }

    public override Memory<byte> ToBytes()
    {
        return Array.Empty<byte>();
    }
}
