/*
 * Sends the same one-byte payload as SetWhitelistFeatureCommandG3 but under AFN 5, Fn 131, with
 * the value taken unchecked from the base class.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.WriteCommands.WriteBase;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.WriteCommands;

public class SetWhitelistFeatureCommandHPLC : SetWhitelistFeatureCommandBase
{
    public SetWhitelistFeatureCommandHPLC(object valueParam)
        : base(valueParam)
    {
        AFN = 5;
        Fn = 131; // #131 for HPLC
    }
}
