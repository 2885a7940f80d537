/*
 * Takes byte 0 of the reply as a SubCommands value, with no range check.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Configuration
{
    public class CMD_CONFIG_ANSWER
    {
        public SubCommands Subcommand { get; }
        public CMD_CONFIG_ANSWER(Memory<byte> bytes) { 
            Subcommand = (SubCommands)bytes.Span[0];
        }
    }
}
