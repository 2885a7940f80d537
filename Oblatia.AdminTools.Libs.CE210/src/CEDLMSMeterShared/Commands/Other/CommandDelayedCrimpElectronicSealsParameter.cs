/*
 * Registers the delayed electronic-seals crimp command under its library key.
 * CommandsOtherParameter localizes the caption, and its editor switch leaves this command without
 * an editor.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.Other;

[AtLibraryKey("AT_COMMAND_DELAYED_CRIMP_ELECTRONIC_SEALS")]
public class CommandDelayedCrimpElectronicSealsParameter : CommandsOtherParameter
{
    public CommandDelayedCrimpElectronicSealsParameter(ICEStringLocalizer localizer, DeviceVersion version)
        : base(localizer, version, "COMMAND_DELAYED_CRIMP_ELECTRONIC_SEALS")
    {
    }
}
