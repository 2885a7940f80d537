/*
 * Command parameter for resetting initiative output messages; its command key makes the base
 * attach the list of initiative message items as the value editor.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.Other;

[AtLibraryKey("AT_COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES")]
public class CommandResetInitiativeMessagesParameter : CommandsOtherParameter
{
    public CommandResetInitiativeMessagesParameter(ICEStringLocalizer localizer, DeviceVersion version) : base(localizer, version,
        "COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES")
    {
    }
}
