/*
 * Declares the crimp-electronic-seals command. Attributes give its library and HES state keys, and
 * COMMAND_CRIMP_ELECTRONIC_SEALS, its caption key, maps to no value editor in
 * CommandsOtherParameter.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.Other
{
    [AtLibraryKey("AT_COMMAND_CRIMP_ELECTRONIC_SEALS")]
    [AtMeta<string>("HES_STATE_KEY", "FUNC_CRIMP_ELECTRONIC_SEALS")]
    public class CommandCrimpElectronicSealsParameter : CommandsOtherParameter
    {
        public CommandCrimpElectronicSealsParameter(Hes.Exchanger.Core.ICEStringLocalizer localizer, DataModel.DeviceVersion version)
            : base(localizer, version, "COMMAND_CRIMP_ELECTRONIC_SEALS")
        {
        }
    }
}
