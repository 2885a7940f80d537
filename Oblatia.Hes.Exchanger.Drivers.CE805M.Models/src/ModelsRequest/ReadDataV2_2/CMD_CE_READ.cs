/*
 * Wraps a read request with Id 0x0B. Its payload comes entirely from the chosen
 * FormatReadAbstract, such as the format 10, 11 or 12 builders.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.ReadDataV2_2;

public class CMD_CE_READ : CommandAbstract
{
    public FormatReadAbstract Format;

    public CMD_CE_READ(FormatReadAbstract format)
    {
        Id = 0x0B;
        Format = format;
    }

    public override Memory<byte> ToBytes()
    {
        return Format.ToBytes();
    }
}
