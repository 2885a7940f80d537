/*
 * Builds the configuration command with Id 0x07, whose payload is one byte: the chosen subcommand
 * cast from the SubCommands enum.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Configuration;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;

public class CMD_CONFIG : CommandAbstract
{
    public SubCommands Subcommand { get; }

    public CMD_CONFIG(SubCommands subcommand)
    {
        Id = 0x07;
        Subcommand = subcommand;
    }

    public override Memory<byte> ToBytes()
    {
        return new[] { (byte)Subcommand };
    }
}
