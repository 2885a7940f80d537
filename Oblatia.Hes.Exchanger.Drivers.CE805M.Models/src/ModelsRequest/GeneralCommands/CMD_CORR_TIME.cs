/*
 * Builds the time correction command with Id 0x06. The signed offset is sent as one
 * two's-complement byte, so -5 becomes 0xFB.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;

public class CMD_CORR_TIME : CommandAbstract
{
    public sbyte CorrectionOffest { get; }

    public CMD_CORR_TIME(sbyte correctionOffest)
    {
        Id = 0x06;
        CorrectionOffest = correctionOffest;
    }

    public override Memory<byte> ToBytes()
    {
        return new[] { (byte)CorrectionOffest };
    }
}
