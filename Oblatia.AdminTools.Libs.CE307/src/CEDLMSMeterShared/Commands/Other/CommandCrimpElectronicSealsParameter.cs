/*
 * Command parameter for crimping electronic seals, found by its library key; the base class
 * captions it from the command key and attaches no value editor.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.Other;

[AtLibraryKey("AT_COMMAND_CRIMP_ELECTRONIC_SEALS")]
public class CommandCrimpElectronicSealsParameter : CommandsOtherParameter
{
    public CommandCrimpElectronicSealsParameter(ICEStringLocalizer localizer, DeviceVersion version) : base(localizer,
        version, "COMMAND_CRIMP_ELECTRONIC_SEALS")
    {
    }
}
