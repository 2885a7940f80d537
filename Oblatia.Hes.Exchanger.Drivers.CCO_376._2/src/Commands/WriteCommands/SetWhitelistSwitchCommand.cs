/*
 * Sends the SetWhitelistFeatureCommandBase byte under AFN 0xF0, Fn 4, instead of the AFN 5 codes
 * used by the feature commands.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.WriteCommands.WriteBase;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.WriteCommands;

public class SetWhitelistSwitchCommand : SetWhitelistFeatureCommandBase
{
    public SetWhitelistSwitchCommand(object valueParam)
        : base(valueParam)
    {
        AFN = 0xF0;
        Fn = 4; 
    }
}
