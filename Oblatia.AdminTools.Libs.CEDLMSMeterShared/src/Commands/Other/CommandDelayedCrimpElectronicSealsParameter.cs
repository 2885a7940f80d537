/*
 * Declares the delayed crimp-electronic-seals command, which has its own HES state key, separate
 * from the immediate one. COMMAND_DELAYED_CRIMP_ELECTRONIC_SEALS is its caption key and maps to no
 * value editor in CommandsOtherParameter.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.Other
{
    [AtLibraryKey("AT_COMMAND_DELAYED_CRIMP_ELECTRONIC_SEALS")]
    [AtMeta<string>("HES_STATE_KEY", "FUNC_DELAYED_CRIMP_ELECTRONIC_SEALS")]
    public class CommandDelayedCrimpElectronicSealsParameter : CommandsOtherParameter
    {
        public CommandDelayedCrimpElectronicSealsParameter(Hes.Exchanger.Core.ICEStringLocalizer localizer, DataModel.DeviceVersion version)
            : base(localizer, version, "COMMAND_DELAYED_CRIMP_ELECTRONIC_SEALS")
        {
        }
    }
}
