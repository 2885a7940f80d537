/*
 * Builds the seed request with Id 0x01, whose only payload byte is the number of seeds requested,
 * kept in a private field.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;

public class CMD_GET_SEED : CommandAbstract
{
    private readonly byte ceedReqCount;

    public CMD_GET_SEED(byte ceedReqCount)
    {
        Id = 0x01;
        this.ceedReqCount = ceedReqCount;
    }

    public override Memory<byte> ToBytes()
    {
        return new[] { ceedReqCount };
    }
}
