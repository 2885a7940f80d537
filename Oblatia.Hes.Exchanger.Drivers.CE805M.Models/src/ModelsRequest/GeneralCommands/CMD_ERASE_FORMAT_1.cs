/*
 * Builds the short form of the erase command with Id 0x08, whose payload is just the erase option
 * byte. CMD_ERASE_FORMAT_2 uses the same Id but adds a period and a list of meters.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Commands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;

public class CMD_ERASE_FORMAT_1 : CommandAbstract
{
    public EraseOption EraseOption { get; }

    public CMD_ERASE_FORMAT_1(EraseOption eraseOption)
    {
        Id = 0x08;
        EraseOption = eraseOption;
    }

    public override Memory<byte> ToBytes()
    {
        return new byte[] { (byte)EraseOption } ;
    }
}
