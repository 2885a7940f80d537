/*
 * Sends the whitelist feature byte held by SetWhitelistFeatureCommandBase under AFN 5, Fn 22; AFN
 * and Fn are set after the base constructor runs.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.WriteCommands.WriteBase;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.WriteCommands;

public class SetWhitelistFeatureCommandG3 : SetWhitelistFeatureCommandBase
{
    public SetWhitelistFeatureCommandG3(object valueParam)
        : base(valueParam)
    {
        AFN = 5;
        Fn = 22; // #22 for G3
    }
}
