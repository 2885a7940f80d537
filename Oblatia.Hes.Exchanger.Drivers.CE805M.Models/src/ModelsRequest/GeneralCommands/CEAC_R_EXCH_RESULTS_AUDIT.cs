/*
 * Builds the command with Id 0x36, whose payload is the two bytes of AddData in the reverse of
 * BitConverter order. On a little-endian host the default 0x113A is sent as 11 3A.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;

public class CEAC_R_EXCH_RESULTS_AUDIT : CommandAbstract
{
    public short AddData { get; set; } = 0x113A;

    public CEAC_R_EXCH_RESULTS_AUDIT()
    {
        Id = 0x36;
    }

    public override Memory<byte> ToBytes()
    {
        return BitConverter.GetBytes(AddData).Reverse().ToArray().ToArray();
    }
}
